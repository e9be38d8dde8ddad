/*
 * Adapter for the tutorial list that, after MvvmCross builds and binds each row, sizes the row's
 * image grid by the item's tutorial entry count.
 */
using Android.Content;
using Android.Views;
using EvbeNex.Core.ViewModels.Items;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace EvbeNex.Droid.Controls
{
    internal class TutorialMainListAdapter : MvxAdapter
    {
        public TutorialMainListAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        {
        }

        protected override View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            // The cast throws if a row's data context is not a TutorialMainItemViewModel.
            TutorialMainItemViewModel viewModel = (TutorialMainItemViewModel)dataContext;
            View row = base.GetBindableView(convertView, dataContext, parent, templateId);
            // Runs on every call, so a reused convertView row is updated for its new item.
            EvbenexGridView gridView = row.FindViewById<EvbenexGridView>(Resource.Id.tableTutorialImages);
            gridView.Update(viewModel.TutorialItemViewModels.Count);
            return row;
        }
    }
}
