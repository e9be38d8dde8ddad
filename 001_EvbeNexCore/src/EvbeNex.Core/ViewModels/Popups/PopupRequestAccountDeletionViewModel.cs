/*
 * Popup view model that adds nothing to the base OK/cancel popup.
 */
namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupRequestAccountDeletionViewModel : BasePopupOkCancelViewModel
    {
    }
}
