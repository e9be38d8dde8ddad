/*
 * Base for the app's activities: OnCreate sets shared helpers, inflates the subclass's layout and
 * then calls three virtual hooks, which are empty here. OnResume records the activity as the
 * current one in ExecutionHelper.
 */
using Android.OS;
using Android.Views;
using EvbeNex.Droid.Helpers;
using MvvmCross.Droid.Support.V7.AppCompat;

namespace EvbeNex.Droid.Views.Base
{
    /// <summary>
    /// An activity of the app: its layout (LayoutId), then InitView, InitAnimation and CreateBinding, in that order.
    /// </summary>
    public abstract class BaseActivityView : MvxAppCompatActivity
    {
        protected abstract int LayoutId { get; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            InitHelpers();
            // The hooks run after SetContentView, so overrides can find the layout's views;
            // CreateBinding comes last, once views and animations are ready.
            SetContentView(LayoutId);
            InitView();
            InitAnimation();
            CreateBinding();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Set on every resume, so it points at the activity most recently brought to the
            // front.
            ExecutionHelper.CurrentActivity = this;
        }

        protected virtual void InitView()
        {
        }

        protected virtual void InitAnimation()
        {
        }

        protected virtual void CreateBinding()
        {
        }

        protected void HideKeyboard()
        {
            KeyboardHelper.HideKeyboard(FindViewById<View>(Android.Resource.Id.Content));
        }

        private void InitHelpers()
        {
            ExecutionHelper.Assets = Assets;
            // Each helper is initialized only while its HasInitAlready flag is false, whereas
            // Assets is reassigned on every create.
            if (!ResolutionHelper.HasInitAlready)
            {
                ResolutionHelper.InitStaticVariable(this);
            }

            if (!ColorHelper.HasInitAlready)
            {
                ColorHelper.InitColors(this);
            }

            if (!DimensionHelper.HasInitAlready)
            {
                DimensionHelper.InitDimension(this);
            }
        }
    }
}
