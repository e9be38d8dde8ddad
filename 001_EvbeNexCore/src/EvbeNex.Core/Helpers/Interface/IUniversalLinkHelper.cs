/*
 * Holds a settable handler that receives a universal link as a string.
 */
using System;

namespace EvbeNex.Core.Helpers.Interface
{
    public interface IUniversalLinkHelper
    {
        EventHandler<string> UniversalLinkHandler { get; set; }
    }
}
