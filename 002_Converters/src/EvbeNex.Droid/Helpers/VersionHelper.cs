/*
 * Reports the platform as Android and the OS version as the release string, or the codename when
 * that is null. The app's version name comes from its own package info.
 */
using Android.App;
using Android.OS;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers.Interface;

namespace EvbeNex.Droid.Helpers
{
    public class VersionHelper : IVersionHelper
    {
        public Platform PlatformIs => Platform.Android;

        public string GetOsVersion()
        {
            return Build.VERSION.Release ?? Build.VERSION.Codename;
        }

        public string GetVersion()
        {
            var context = Application.Context;
            var pInfo = context.PackageManager.GetPackageInfo(context.PackageName, 0);
            return pInfo.VersionName;
        }
    }
}
