/*
 * Base popup for option lists. InitView finds the list and the title controls, and subclasses bind
 * the list's items to their own view model collection in CreateBinding.
 */
using Android.Views;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Platforms.Android.Binding.Views;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupFilterOptionView : BasePartialWidthPopupView
    {
        protected override int LayoutId => Resource.Layout.popup_filter_option;

        /// <summary>
        /// Protected so subclasses can bind it; it is null until InitView has run.
        /// </summary>
        protected MvxListView FilterList;
        protected CustomTextView PopupTitle;

        protected override void InitView(View view)
        {
            FilterList = view.FindViewById<MvxListView>(Resource.Id.filterList);
            PopupTitle = view.FindViewById<CustomTextView>(Resource.Id.title_text);
        }
    }
}
