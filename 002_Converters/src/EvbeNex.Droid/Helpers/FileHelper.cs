/*
 * Reads content for a Uri through the app's ContentResolver: display names, local image paths,
 * bytes, streams and read-only descriptors. Most failures degrade instead of throwing. GetStream
 * falls back to an empty stream, so GetByteArray then yields an empty array. The path lookups
 * return an empty string.
 */
using System;
using System.IO;
using Android.App;
using Android.Net;
using Android.OS;
using Android.Provider;
using ICursor = Android.Database.ICursor;
using Uri = Android.Net.Uri;

namespace EvbeNex.Droid.Helpers
{
    public static class FileHelper
    {
        private const string ContentUriPattern = "content://";
        // ReSharper disable once StringLiteralTypo
        private const string FileUriPattern = "file://";

        /// <summary>
        /// Reads the display-name column from the first row the provider returns; a null URI gives
        /// an empty string.
        /// </summary>
        public static string GetFileName(Uri uri)
        {
            if (uri == null)
            {
                return string.Empty;
            }

            var cursor = Application.Context.ContentResolver.Query(uri, null, null, null, null);
            var nameIndex = cursor.GetColumnIndex(DocumentsContract.Document.ColumnDisplayName);
            cursor.MoveToFirst();
            var name = cursor.GetString(nameIndex);
            cursor.Close();
            return name;
        }

        public static string GetImagePath(Uri uri)
        {
            if (uri == null)
            {
                return string.Empty;
            }

            var imagePath = string.Empty;
            var stringUri = uri.ToString();
            // Regex.IsMatch finds the pattern anywhere in the text, not only at the start. A URI
            // that matches neither pattern returns an empty string.
            if (System.Text.RegularExpressions.Regex.IsMatch(stringUri, ContentUriPattern))
            {
                imagePath = GetPathFromImageLibrary(uri);
            }
            else if (System.Text.RegularExpressions.Regex.IsMatch(stringUri, FileUriPattern))
            {
                imagePath = stringUri.Remove(0, FileUriPattern.Length);
            }

            return imagePath;
        }

        public static byte[] GetByteArray(Uri uri)
        {
            var stream = GetStream(uri);
            using (var memoryStream = new MemoryStream())
            {
                stream.CopyTo(memoryStream);
                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Any error is written to the console and Stream.Null is returned, so callers never
        /// receive null here.
        /// </summary>
        public static Stream GetStream(Uri uri)
        {
            try
            {
                return Application.Context.ContentResolver.OpenInputStream(uri);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
            }
            return Stream.Null;
        }

        public static ParcelFileDescriptor GetFileDescription(Uri uri)
        {
            try
            {
                // Any failure to open the descriptor returns null.
                return Application.Context.ContentResolver.OpenFileDescriptor(uri, "r");
            }
            catch
            {
                return null;
            }
        }

        private static string GetPathFromImageLibrary(Uri uri)
        {
            try
            {
                var cursor = Application.Context.ContentResolver.Query(uri, null, null, null, null);
                cursor.MoveToFirst();

                // The first column of the first row is taken as the document id, and a value like
                // "image:42" is cut to "42" after its colon.
                var documentId = cursor.GetString(0);
                documentId = documentId.Contains(':') ? documentId.Split(':')[1] : documentId;

                cursor.Close();

                // Looks that id up in the external MediaStore images table and reads the file path
                // from its data column; any exception returns an empty string.
                cursor = Application.Context.ContentResolver.Query(MediaStore.Images.Media.ExternalContentUri, null,
                    "_id = ? ", new[] { documentId }, null);

                cursor.MoveToFirst();

                var path = cursor.GetString(cursor.GetColumnIndex(MediaStore.Images.Media.InterfaceConsts.Data));

                cursor.Close();

                return path;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }

            return string.Empty;
        }
    }
}
