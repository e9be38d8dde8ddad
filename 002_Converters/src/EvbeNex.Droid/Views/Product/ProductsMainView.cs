/*
 * The products main screen. InitView finds the layout's MvxListView and gives it a
 * CustomListAdapter that shares this view's binding context, so each row's nested image grid is
 * sized and updated as rows are bound. CreateBinding adds nothing.
 */
using System.Linq.Expressions;

using Android.App;
using Android.Content;
using Android.Views;
using Android.OS;

using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Binding.BindingContext;

using MvvmCross.Platforms.Android.Binding.Views;
using EvbeNex.Core.ViewModels.Products;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Views.Base;
using Android.Widget;
using EvbeNex.Droid.Helpers;

namespace EvbeNex.Droid.Views.Product
{
		public class ProductsMainView : DetailView
		{
				#region Props

				protected override int LayoutId => Resource.Layout.v3_productsmainview;

				#endregion Props

				#region Override methods
				protected override void InitView(View view)
				{
						MvxListView list = view.FindViewById<MvxListView>(Resource.Id.v3_productsmain_listview);
						// Uses the application context rather than this view's own. The cast
						// throws if BindingContext is not an IMvxAndroidBindingContext.
						var ca = new CustomListAdapter(Application.Context, (IMvxAndroidBindingContext)BindingContext);
						list.Adapter = ca;
				}

				protected override void CreateBinding() {}
				#endregion
		}
}
