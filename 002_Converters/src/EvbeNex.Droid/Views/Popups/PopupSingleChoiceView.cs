/*
 * Partial-width popup for a single-choice list: InitView finds the option list and title in
 * popup_single_choice_layout and keeps them in protected fields, and no bindings are set in this
 * class.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;

using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupSingleChoiceView :BasePartialWidthPopupView
    {
        /// <summary>
        /// Null until InitView runs, so any code that binds OptionList or PopupTitle must run after
        /// it.
        /// </summary>
        protected MvxListView OptionList;
        protected CustomTextView PopupTitle;
        protected override int LayoutId => Resource.Layout.popup_single_choice_layout;

        protected override void InitView(View view)
        {
            OptionList = view.FindViewById<MvxListView>(Resource.Id.option_list);
            PopupTitle = view.FindViewById<CustomTextView>(Resource.Id.popup_title);
        }
    }
}
