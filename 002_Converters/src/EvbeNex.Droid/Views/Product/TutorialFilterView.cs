/*
 * A child detail screen that only inflates the tutorial filter layout. Unlike the product filter
 * screen, it does no view lookup, binding or analytics logging.
 */
using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Product
{
		public class TutorialFilterView : ChildDetailView
		{
				protected override int LayoutId => Resource.Layout.TutorialFilterView;

				#region Constructor

				public TutorialFilterView()
				{
				}

				#endregion Constructor

				protected override void CreateBinding()
				{
				}

				protected override void InitView(Android.Views.View view)
				{
				}
		}
}
