/*
 * OK/Cancel popup whose middle section is the NonWorkingDayContent layout, inflated into the
 * shared frame's stub.
 */
using Android.OS;
using Android.Views;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupNonWorkingDayView : BasePopupOkCancelView
    {
        protected override int StubLayoutId => Resource.Layout.NonWorkingDayContent;
    }
}
