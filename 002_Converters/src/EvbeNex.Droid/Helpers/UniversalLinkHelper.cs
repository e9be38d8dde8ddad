/*
 * Holds one settable handler through which received universal link strings are passed on.
 */
using System;
using EvbeNex.Core.Helpers.Interface;

namespace EvbeNex.Droid.Helpers
{
    public class UniversalLinkHelper: IUniversalLinkHelper
    {
        public EventHandler<string> UniversalLinkHandler { get; set; }
    }
}
