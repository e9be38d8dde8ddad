/*
 * Favorite tutorials screen that reuses the tutorial list layout and its resume analytics. It adds
 * a binding set against TutorialFavoriteListViewModel that binds no properties.
 */
using Android.Runtime;
using EvbeNex.Core.ViewModels.Support;
using MvvmCross.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Support
{
    public class TutorialFavoriteListView : TutorialListView
    {
        protected override void CreateBinding()
        {
            base.CreateBinding();
            var set = this.CreateBindingSet<TutorialFavoriteListView, TutorialFavoriteListViewModel>();

            set.Apply();
        }
    }
}
