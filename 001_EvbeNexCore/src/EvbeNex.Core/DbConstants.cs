/*
 * Holds fixed Guid identifiers for four topics, in a Vietnamese variant and an English variant
 * each. The fields are public static and not readonly, so any code can reassign them at runtime.
 */
using System;

namespace EvbeNex.Core
{
    public static class DbConstants
    {
        //Id
        public static Guid WARNING_TOPIC_ID_VN = new Guid("a30c6e40-773d-4f8d-b2c0-4d276c26625b");
        public static Guid EVBENEX_TOPIC_ID_VN = new Guid("1574f424-bd6a-494e-ac42-a025e6f0fe85");
        public static Guid MARKET_TOPIC_ID_VN = new Guid("88692c45-804b-4727-b989-82dfb3dae509");
        /// <summary>
        /// The uppercase hex digits parse to the same Guid as lowercase ones, and Guid equality
        /// does not depend on case.
        /// </summary>
        public static Guid VIDEO_TOPIC_ID_VN = new Guid("4A0634D8-6597-4CA4-9F07-A4F50E7ADDEB");


        public static Guid WARNING_TOPIC_ID_EN = new Guid("091b722a-c1a6-4475-82e5-3f9873fbfcd5");
        public static Guid EVBENEX_TOPIC_ID_EN = new Guid("d197bd63-1059-4cd0-b8e7-78bfc6211b8e");
        public static Guid MARKET_TOPIC_ID_EN = new Guid("d1efbc9f-339f-4053-b5cf-9461c94257e4");
        public static Guid VIDEO_TOPIC_ID_EN = new Guid("a25e282e-4ff4-48b4-96e0-0ca0b788b3b4");

    }
}
