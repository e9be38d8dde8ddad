/*
 * Single-select popup of PopupOrderCreatorItemViewModel items, titled with the localized
 * OrderCreatorPopupTitle string.
 */
namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupOrderCreatorViewModel : SingleSelectPopupViewModel<PopupOrderCreatorItemViewModel>
    {
        public override string PopupTitle => Strings["OrderCreatorPopupTitle"];
    }
}
