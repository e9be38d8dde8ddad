/*
 * Plain OK/Cancel popup; all behaviour comes from BasePopupOkCancelViewModel.
 */
namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupNonWorkingDayViewModel : BasePopupOkCancelViewModel
    {
    }
}
