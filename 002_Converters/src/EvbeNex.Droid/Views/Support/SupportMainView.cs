/*
 * Support main screen whose list rows each hold a grid sized to that row's tutorial items.
 * InitView gives the list a CustomListAdapter, built on the application context and this view's
 * binding context. The base MvxAdapter creates and binds each row, then the adapter sets the row
 * grid's column width and item count.
 */
using Android.Runtime;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Helpers;
using EvbeNex.Droid.Services;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using System;
using System.Linq;

namespace EvbeNex.Droid.Views.Support
{
    public class SupportMainView : DetailView
    {
        protected override int LayoutId => Resource.Layout.view_support_main;

        protected override void InitView(Android.Views.View view)
        {
            MvxListView listView = view.FindViewById<MvxListView>(Resource.Id.data_lst_support);
            // The cast requires this view's BindingContext to implement IMvxAndroidBindingContext,
            // or it throws InvalidCastException.
            CustomListAdapter adapter = new CustomListAdapter(Android.App.Application.Context, (IMvxAndroidBindingContext)BindingContext);
            listView.Adapter = adapter;
        }

        protected override void CreateBinding()
        {
        }
    }

    public class CustomListAdapter : MvxAdapter
    {
        public CustomListAdapter(Android.Content.Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
        {
        }

        /// <summary>
        /// Every row source must be a TutorialMainItemViewModel, and every row template must
        /// contain a gridview. The grid is updated on each call, recycled convertViews included, so
        /// a reused row shows its new item count.
        /// </summary>
        protected override Android.Views.View GetBindableView(Android.Views.View convertView, object source, Android.Views.ViewGroup parent, int templateId)
        {
            TutorialMainItemViewModel tutorialMainItemViewModel = (TutorialMainItemViewModel)source;
            var view = base.GetBindableView(convertView, source, parent, templateId);
            EvbenexGridView gridView = view.FindViewById<EvbenexGridView>(Resource.Id.gridview);
            gridView.CustomColumnWidth = DimensionHelper.NewsMainImageWidth;
            gridView.Update(tutorialMainItemViewModel.TutorialItemViewModels.Count);
            return view;
        }

    }

}
