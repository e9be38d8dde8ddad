/*
 * A product list screen that inherits ProductListView's layout, lookup and resume logging. Its own
 * binding set is typed to ProductFavoriteViewModel but is applied with no bindings added.
 */
using EvbeNex.Core.ViewModels.Products;

using MvvmCross.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Product
{
		public class ProductFavoriteView : ProductListView
		{
				protected override void CreateBinding()
				{
						base.CreateBinding();
						var set = this.CreateBindingSet<ProductFavoriteView, ProductFavoriteViewModel>();

						set.Apply();
				}
		}
}
