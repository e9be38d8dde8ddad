/*
 * Asks the system media scanner to index one file by broadcasting a scan intent that carries the
 * file's URI. The file then shows up in gallery apps. Whether the file exists is not checked.
 */
using Android.Content;
using Android.Net;
using Java.IO;

namespace EvbeNex.Droid.Helpers
{
    public static class AddFileToGalleryHelper
    {
        public static void AddFileToGallery(Context context, string filePath)
        {
            var mediaScanIntent = new Intent("android.intent.action.MEDIA_SCANNER_SCAN_FILE");
            var file = new File(filePath);
            var contentUri = Uri.FromFile(file);
            mediaScanIntent.SetData(contentUri);
            context.SendBroadcast(mediaScanIntent);
        }
    }
}
