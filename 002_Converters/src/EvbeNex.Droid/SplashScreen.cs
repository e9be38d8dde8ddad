/*
 * The launcher activity, which shows SplashView while MvvmCross runs Setup and starts App;
 * NoHistory drops it from the back stack.
 */
using Android.App;
using Android.Content.PM;
using EvbeNex.Core;
using MvvmCross.Platforms.Android.Views;

namespace EvbeNex.Droid
{
    [Activity(Label = "EvbeNex", MainLauncher = true, NoHistory = true, Theme = "@style/AppTheme.Base", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SplashScreen : MvxSplashScreenActivity<Setup, App>
    {
        public SplashScreen() : base(Resource.Layout.SplashView)
        {
        }
    }
}
