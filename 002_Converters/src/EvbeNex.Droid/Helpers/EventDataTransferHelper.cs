/*
 * Holds settable handlers for universal links, notification taps and received promotions, so one
 * component can register a callback that another invokes.
 */
using System;
using EvbeNex.Core.Helpers.Interface;
using EvbeNex.Shared.Models;

namespace EvbeNex.Droid.Helpers
{
    public class EventDataTransferHelper : IEventDataTransferHelper
    {
        public EventHandler<string> UniversalLinkHandler { get; set; }

        public EventHandler<NotificationInfoDto> NotificationClickHandler { get; set; }

        public EventHandler PromotionReceiveHandler { get; set; }
    }
}
