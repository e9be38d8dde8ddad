/*
 * Lets the user pick one FilterVote value from a list that holds one item per enum value. On OK,
 * the choice is stored in DataModel.TempFilterVote and its integer value is passed to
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
    public class PopupFilterVoteViewModel : PopupViewModel
    {
        public string PopupTitle => Strings["FilterVote"];

        public List<FilterVoteItemViewModel> FilterVoteItemViewModels { get; set; }

        public PopupFilterVoteViewModel()
        {
            FilterVoteItemViewModels = new List<FilterVoteItemViewModel>();

            // Items follow the order that Enum.GetValues returns, and each wraps a single
            // FilterVote value.
            foreach (var items in Enum.GetValues(typeof(FilterVote)))
            {
                FilterVoteItemViewModels.Add(new FilterVoteItemViewModel((FilterVote)items));
            }
        }

        protected override void UnRegisterEvent()
        {
        }

        protected override void OnOkClickHandler()
        {
            // This relies on at least one item being selected; the first selected item in list
            // order decides the stored and raised value.
            DataModel.TempFilterVote = FilterVoteItemViewModels.FirstOrDefault(h => h.IsSelected).Vote;
            FilterVote newFilterVote = FilterVoteItemViewModels.FirstOrDefault(h => h.IsSelected).Vote;

            DataModel.RaiseFilterItemSupport((int)newFilterVote);
            base.OnOkClickHandler();
        }
    }
}
