/*
 * An MvvmCross list adapter for the products main list. The base adapter creates or reuses a bound
 * row view. This adapter then finds the nested image grid in that row, sets the grid's column
 * width, and passes it the number of product items in the row's view model.
 */
using Android.Content;
using Android.Views;


using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Helpers;

namespace EvbeNex.Droid.Views.Product
{
		public class CustomListAdapter : MvxAdapter
		{
				public CustomListAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext) {	}

				protected override View GetBindableView(View convertView, object source, ViewGroup parent, int templateId)
				{
						// The cast throws InvalidCastException if the list source holds anything
						// other than ProductMainItemViewModel items.
						var item = (ProductMainItemViewModel)source;
						var view = base.GetBindableView(convertView, source, parent, templateId);
						EvbenexGridView listview = view.FindViewById<EvbenexGridView>(Resource.Id.v3_productsmain_item_image_listview);
						listview.CustomColumnWidth = DimensionHelper.ProductMainImageWidth;
						// Runs on every bind, including when convertView is a recycled row, so the
						// grid gets the count of the item now shown.
						listview.Update(item.ProductItemViewModels.Count);
						return view;
				}
		}
}
