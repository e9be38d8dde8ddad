/*
 * Holds three settable handlers: one takes a universal link string, one a NotificationInfoDto, and
 * a plain promotion handler.
 */
using EvbeNex.Shared.Models;
using System;

namespace EvbeNex.Core.Helpers.Interface
{
    public interface IEventDataTransferHelper
    {
        EventHandler<string> UniversalLinkHandler { get; set; }
        EventHandler<NotificationInfoDto> NotificationClickHandler { get; set; }
        EventHandler PromotionReceiveHandler { get; set; }
    }
}
