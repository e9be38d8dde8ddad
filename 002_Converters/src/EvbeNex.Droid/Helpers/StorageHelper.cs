/*
 * Saves image bytes as a PNG in a fixed subfolder of the public Downloads directory, and keeps a
 * first-launch flag in the default shared preferences.
 */
using System;
using System.IO;
using Android.App;
using Android.OS;
using Android.Preferences;
using I18NPortable;

namespace EvbeNex.Droid.Helpers
{
    public class StorageHelper: EvbeNex.Core.Helpers.Interface.IStorageHelper
    {
        public string SavePhoto(byte[] data, string filename)
        {
            try
            {
                var dcimPath = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).AbsolutePath;
                var path = dcimPath + "/Evbenex";

                // Creates the folder on first use; a file with the same name is overwritten.
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                var pathToImage = Path.Combine(path, $"{filename}.png");
                File.WriteAllBytes(pathToImage, data);
                // Triggers a media scan so the saved file is visible to gallery apps.
                AddFileToGalleryHelper.AddFileToGallery(Application.Context, pathToImage);
                var fileInfo = new FileInfo(pathToImage);
                var parentDirectoriesText =
                    Directory.GetParent(pathToImage);
                var directoryInfoText =
                    $"{parentDirectoriesText?.Parent?.Name}/{parentDirectoriesText?.Name}/{fileInfo.Name}";
                // Returns the translated "BarcodeLocation" text filled with the grandparent
                // folder, the folder and the file name joined by slashes.
                return string.Format("BarcodeLocation".Translate(), directoryInfoText);
            }
            catch (UnauthorizedAccessException)
            {
                // Permission failures reach the caller, while any other error yields null.
                throw;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public bool IsAppAlreadyLaunchedOnce()
        {
            var prefs = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
            // Returns false until SaveIsAppAlreadyLaunchedOnce has stored a value.
            return prefs.GetBoolean("is_app_already_launched_once", false);
        }

        public void SaveIsAppAlreadyLaunchedOnce(bool isAlreadyLaunched)
        {
            var prefs = PreferenceManager.GetDefaultSharedPreferences(Application.Context);
            var prefsEditor = prefs.Edit();
            prefsEditor.PutBoolean("is_app_already_launched_once", isAlreadyLaunched);
            // Apply writes in the background, but the new value can be read from these preferences
            // immediately.
            prefsEditor.Apply();
        }
    }
}
