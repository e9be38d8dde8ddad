/*
 * Base for popups that share one OK/Cancel frame layout and fill its middle from a ViewStub. Each
 * subclass only names its content layout through StubLayoutId, and InitView inflates it into the
 * stub.
 */
using Android.OS;
using Android.Views;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.ViewModels;

namespace EvbeNex.Droid.Views.Popups
{
    public abstract class BasePopupOkCancelView : BasePartialWidthPopupView
    {
        #region ILayoutView
        protected abstract int StubLayoutId { get; }

        protected override int LayoutId => Resource.Layout.BasePopupOkCancelView;

        protected override void InitView(View view)
        {
            // Pushes this view's binding context for the duration of the inflation, so the stub's
            // content binds to the same view model; disposing it pops the context.
            using (new MvxBindingContextStackRegistration<MvvmCross.Platforms.Android.Binding.BindingContext.IMvxAndroidBindingContext>((MvvmCross.Platforms.Android.Binding.BindingContext.IMvxAndroidBindingContext)this.BindingContext))
            {
                var viewStub = view.FindViewById<ViewStub>(Resource.Id.content_stub);
                viewStub.LayoutInflater = this.LayoutInflater;
                // The layout resource must be set before Inflate, which swaps the stub for the
                // inflated content.
                viewStub.LayoutResource = this.StubLayoutId;
                viewStub.Inflate();
            }
        }
        #endregion
    }
}
