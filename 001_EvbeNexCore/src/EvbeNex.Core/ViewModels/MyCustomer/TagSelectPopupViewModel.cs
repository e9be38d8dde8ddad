/*
 * Defines the tag picker as a multi-select popup whose items carry a Name and whose popup title is
 * the fixed text "Tags".
 */
using EvbeNex.Core.ViewModels.Popups;

namespace EvbeNex.Core.ViewModels.MyCustomer
{
    public class TagSelectPopupItemViewModel : MultiSelectPopupItemViewModel
    {
        public string Name { get; set; }
    }

    public class TagSelectPopupViewModel : MultiSelectPopupViewModel<TagSelectPopupItemViewModel>
    {
        public override string PopupTitle => "Tags";
    }
}
