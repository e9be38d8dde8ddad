using Android.App;
using Android.Content.PM;
using Android.OS;
using MvvmCross.Platforms.Android.Views;

namespace EvbeNex.Droid.Views.Base
{
    [Activity(Theme = "@style/AppTheme.Base", LaunchMode = LaunchMode.SingleTop, ScreenOrientation = ScreenOrientation.Portrait)]
    public class MasterView : MvxActivity
    {
        /// <summary>Whether the main shell is in front (push messages then go to it instead of the splash screen).</summary>
        public static bool IsAppInForeground { get; private set; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.MasterView);
        }

        protected override void OnResume()
        {
            base.OnResume();
            IsAppInForeground = true;
        }

        protected override void OnPause()
        {
            IsAppInForeground = false;
            base.OnPause();
        }
    }
}
