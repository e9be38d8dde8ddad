/*
 * Opens the app's store listing by starting an ACTION_VIEW intent for a market URI from the
 * activity that the CrossCurrentActivity plugin tracks. Any exception, such as no app handling the
 * URI, is logged through the ILogHelper from the MvvmCross container.
 */
using EvbeNex.Core.Helpers.Interface;
using MvvmCross;
using System;

namespace EvbeNex.Droid.Helpers
{
    public class NavigationHelper : INavigationHelper
    {
        public void NavigateToStore()
        {
            try
            {
                var playStoreIntent = new Android.Content.Intent(Android.Content.Intent.ActionView);

                playStoreIntent.SetData(Android.Net.Uri.Parse("market://details?id=evbenex.droidapp"));
                Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity.StartActivity(playStoreIntent);
            }
            catch (Exception exception)
            {
                Mvx.IoCProvider.Resolve<ILogHelper>().Log(exception);
            }
        }
    }
}
