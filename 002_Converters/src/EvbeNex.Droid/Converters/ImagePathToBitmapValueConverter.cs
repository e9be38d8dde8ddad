/*
 * Downloads an image from a URL string and decodes it into a Bitmap. It returns null when the
 * string is null, when the download throws a WebException, or when no bytes arrive.
 */
using Android.Graphics;
using MvvmCross.Converters;
using System;
using System.Globalization;
using System.Net;

namespace EvbeNex.Droid.Converters
{
    public class ImagePathToBitmapValueConverter : MvxValueConverter<string, Bitmap>
    {
        protected override Bitmap Convert(string value, Type targetType, object parameter, CultureInfo culture)
        {
            Bitmap bitmap = null;
            if (value != null)
            {
                try
                {
                    using (var webClient = new WebClient())
                    {
                        // The download is synchronous, so Convert returns only after the whole
                        // response is read; exceptions other than WebException are not caught
                        // here.
                        var imageBytes = webClient.DownloadData(value);
                        if (imageBytes != null && imageBytes.Length > 0)
                        {
                            // BitmapFactory returns null when the bytes are not a decodable image.
                            bitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                        }
                    }
                }
                catch (WebException)
                {
                    bitmap = null;
                }
            }
            return bitmap;
        }
    }
}
