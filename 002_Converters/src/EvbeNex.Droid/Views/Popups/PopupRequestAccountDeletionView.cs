/*
 * OK/Cancel popup for requesting account deletion. Its content comes from the
 * RequestAccountDeletionContent layout placed in the shared frame.
 */
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using Android.OS;
using Android.Views;
using MvvmCross.ViewModels;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupRequestAccountDeletionView : BasePopupOkCancelView
    {
        protected override int StubLayoutId => Resource.Layout.RequestAccountDeletionContent;
    }
}
