/*
 * Lets the user pick one FilterTime value from a list that holds one item per enum value. On OK,
 * the choice is stored in DataModel.TempFilterTime and its integer value is passed to
 * DataModel.RaiseFilterItemSupport before the base OK handling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.Enums;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;

namespace EvbeNex.Core.ViewModels.Popups
{
   public class PopupFilterTimeViewModel : PopupViewModel
    {
        public string PopupTitle => Strings["FilterTime"];

        public List<FilterTimeItemViewModel> FilterTimeItemViewModels { get; set; }

        public PopupFilterTimeViewModel()
        {
            FilterTimeItemViewModels = new List<FilterTimeItemViewModel>();

            // Items follow the order that Enum.GetValues returns, and each wraps a single
            // FilterTime value.
            foreach (var items in Enum.GetValues(typeof(FilterTime)))
            {
                FilterTimeItemViewModels.Add(new FilterTimeItemViewModel((FilterTime)items));
            }
        }

        protected override void UnRegisterEvent()
        {
        }

        protected override void OnOkClickHandler()
        {
            // This relies on at least one item being selected; the first selected item in list
            // order decides the stored and raised value.
            DataModel.TempFilterTime = FilterTimeItemViewModels.FirstOrDefault(h => h.IsSelected).Time;
            FilterTime newFilterTime = FilterTimeItemViewModels.FirstOrDefault(h => h.IsSelected).Time;
            DataModel.RaiseFilterItemSupport((int)newFilterTime);
            base.OnOkClickHandler();
        }
    }
}
