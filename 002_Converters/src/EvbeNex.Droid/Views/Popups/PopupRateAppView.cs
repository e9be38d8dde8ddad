/*
 * Opens the app's store page when the view model sets GoToStore to true. CreateBinding binds this
 * view's GoToStore property to the view model's property of the same name. Each true value that
 * reaches the setter starts a view intent, while false only records the value.
 */
using Android.App;
using Android.Content;
using Android.Net;
using Android.Views;
using Android.Widget;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupRateAppView : BasePartialWidthPopupView
    {
        protected override int LayoutId => Resource.Layout.popup_rate_app;

        private bool _gotoStore;
        protected override void InitView(View view)
        {
        }
        protected override void CreateBinding()
        {
            base.CreateBinding();
            var set = this.CreateBindingSet<PopupRateAppView, PopupRateAppViewModel>();
            set.Bind(this).For(v => v.GoToStore).To(vm => vm.GoToStore);
            set.Apply();
        }

        public bool GoToStore
        {
            get { return _gotoStore; }
            set
            {
                // The value is stored before acting on it, so the getter returns the last value
                // bound, whether true or false.
                _gotoStore = value;
                if (value) OpenAppStore();
            }
        }

        public void OpenAppStore()
        {
            Context currCtx = Application.Context;
            string appPackageName = currCtx.PackageName;
            Intent intent = new Intent(Intent.ActionView, Uri.Parse("http://play.google.com/store/apps/details?id=evbenex.droidapp"));
            // NewTask is required because the intent starts from the application context rather
            // than from an activity.
            intent.AddFlags(ActivityFlags.NewTask);
            Application.Context.StartActivity(intent);
        }
    }
}
