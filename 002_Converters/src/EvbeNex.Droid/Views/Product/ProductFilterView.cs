/*
 * A child detail screen that inflates the product filter layout and sets up no views or bindings
 * of its own. It logs a show_screen analytics event each time it resumes.
 */
using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Product
{
		public class ProductFilterView : ChildDetailView
		{
				protected override int LayoutId => Resource.Layout.ProductFilterView;

				#region Constructor

				public ProductFilterView()
				{
				}

				#endregion Constructor

				protected override void CreateBinding()
				{
				}

				protected override void InitView(Android.Views.View view)
				{
				}

				public override void OnResume()
				{
						base.OnResume();
						_analyticsService.LogEvent("show_screen", "ScreenName", "Android ProductFilterView");
				}
		}
}
