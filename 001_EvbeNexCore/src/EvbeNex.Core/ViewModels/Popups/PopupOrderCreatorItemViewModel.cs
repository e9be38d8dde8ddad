/*
 * Single-select popup item that adds a Guid identifier and a Name.
 */
using System;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupOrderCreatorItemViewModel : SingleSelectPopupItemViewModel
    {
        public Guid Id { get; set; }

        public string Name { get; set; }
    }
}
