/*
 * Lets the user pick one FilterStatus value from a list that holds one item per enum value. On OK,
 * the choice is stored in DataModel.TempFilterStatus and its integer value goes to
 * DataModel.RaiseFilterItemSupport before the base OK handling runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.Enums;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupFilterStatusViewModel : PopupViewModel
    {
        public string PopupTitle => Strings["FilterStatus"];

        public List<FilterStatusItemViewModel> FilterStatusItemViewModels { get; set; }

        public PopupFilterStatusViewModel()
        {
            FilterStatusItemViewModels = new List<FilterStatusItemViewModel>();

            // Items follow the order that Enum.GetValues returns, and each item is built only from
            // its enum value.
            foreach (var status in Enum.GetValues(typeof(FilterStatus)))
            {
                FilterStatusItemViewModels.Add(new FilterStatusItemViewModel((FilterStatus)status));
            }
        }

        protected override void UnRegisterEvent()
        {
        }

        protected override void OnOkClickHandler()
        {
            // This relies on at least one item being selected; when several are selected, the
            // first one in list order wins.
            DataModel.TempFilterStatus = FilterStatusItemViewModels.FirstOrDefault(h => h.IsSelected).Status;
            FilterStatus newFilterStatus = FilterStatusItemViewModels.FirstOrDefault(h => h.IsSelected).Status;

            DataModel.RaiseFilterItemSupport((int)newFilterStatus);
            base.OnOkClickHandler();
        }
    }
}
