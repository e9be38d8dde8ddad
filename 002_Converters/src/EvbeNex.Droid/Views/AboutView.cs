using EvbeNex.Core.Helpers.Interface;
using EvbeNex.Core.ViewModels;
using EvbeNex.Droid.Views.Base;
using MvvmCross;
using MvvmCross.Binding.BindingContext;

namespace EvbeNex.Droid.Views
{
    /// <summary>
    /// The app's info (contact, version): updating to a newer version opens the app's page in the store.
    /// </summary>
    public class AboutView : ChildDetailView
    {
        private bool _goToStore;

        protected override int LayoutId => Resource.Layout.AboutView;

        /// <summary>
        /// Each true set opens the store page again; false only stores the value.
        /// </summary>
        public bool GoToStore
        {
            get => _goToStore;
            set
            {
                _goToStore = value;
                // The helper is resolved on every true set, not kept.
                if (value) Mvx.IoCProvider.Resolve<INavigationHelper>().NavigateToStore();
            }
        }

        protected override void CreateBinding()
        {
            var set = this.CreateBindingSet<AboutView, AboutViewModel>();
            set.Bind(this).For(v => v.GoToStore).To(vm => vm.GoToStore);
            set.Apply();
        }
    }
}
