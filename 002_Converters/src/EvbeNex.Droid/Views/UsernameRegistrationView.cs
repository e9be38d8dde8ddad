/*
 * A portrait-only activity whose only own member is its layout id; everything else comes from
 * UtilityView.
 */
using Android.App;
using Android.Content.PM;
using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views
{
    /// <summary>Registration with a username, email and password (Cambodia).</summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Theme = "@style/AppTheme.Base")]
    public class UsernameRegistrationView : UtilityView
    {
        protected override int LayoutId => Resource.Layout.UsernameRegistrationView;
    }
}
