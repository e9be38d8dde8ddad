/*
 * A partial-width popup that only supplies the visit report history layout and does no view setup
 * of its own.
 */
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupVisitReportHistoryView : BasePartialWidthPopupView
    {
        protected override int LayoutId => Resource.Layout.popup_visit_report_history;

        protected override void InitView(View view)
        {
        }    
    }
}
