/*
 * Single-choice popup over a caller-supplied list of filter options. Prepare copies the title and
 * the list; OK returns the first item whose IsSelected is set.
 */
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;

namespace EvbeNex.Core.ViewModels.Popups
{
    /// <summary>
    /// Popup to choose one option of a list (tools, product filter, tutorial filter)
    /// </summary>
    public class PopupToolsOptionViewModel : PopupViewModel<PopupToolsOptionParam, FilterOptionItemViewModel>
    {
        private string _popupTitle;
        private List<FilterOptionItemViewModel> _popupToolsOptionViewModels;

        public string PopupTitle
        {
            get => _popupTitle;
            set => SetProperty(ref _popupTitle, value);
        }

        public List<FilterOptionItemViewModel> PopupToolsOptionViewModels
        {
            get => _popupToolsOptionViewModels;
            set => SetProperty(ref _popupToolsOptionViewModels, value);
        }

        public override void Prepare(PopupToolsOptionParam parameter)
        {
            // A null parameter or a null title leaves the title null.
            PopupTitle = parameter?.PopupTitle?.ToUpper();
            // The caller's list instance is bound directly, so selection changes on its items are
            // visible to the caller too. A missing list becomes an empty one.
            PopupToolsOptionViewModels = parameter?.DataSource ?? new List<FilterOptionItemViewModel>();
        }

        protected override void OnOkClickHandler()
        {
            // The result is null when nothing is selected.
            SetResult(PopupToolsOptionViewModels?.FirstOrDefault(i => i.IsSelected));
            base.OnOkClickHandler();
        }

        protected override void UnRegisterEvent()
        {
        }
    }
}
