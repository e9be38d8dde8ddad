/*
 * Loads, creates and reshapes Android bitmaps. The decode methods read an image's bounds first,
 * then decode with a power-of-two sample size from CalculateInSampleSize. The other methods
 * download a bitmap, render a QR code sized from ResolutionHelper.Width, paint text, encode PNG
 * bytes and rescale by aspect ratio.
 */
using System;
using System.IO;
using System.Net;
using Android.Graphics;
using ZXing;
using ZXing.Common;
using ZXing.Mobile;

namespace EvbeNex.Droid.Helpers
{
    public class ImageHelper
    {
        /// <summary>
        /// Starts at 2 once either side exceeds its target and keeps doubling while both halved
        /// sides stay at or above their targets. For a 3000 by 4000 image with a 500 by 500 target,
        /// halving 2000 and 1500 gives 1000 and 750, so the size becomes 4. The next check gives
        /// 375, which is below 500, so 4 is returned and the image decodes at 750 by 1000.
        /// </summary>
        public static int CalculateInSampleSize(BitmapFactory.Options options, int reqWidth, int reqHeight)
        {
            var height = options.OutHeight;
            var width = options.OutWidth;
            var inSampleSize = 1;

            if (height > reqHeight || width > reqWidth)
            {
                int halfHeight = height / 2;
                int halfWidth = width / 2;

                inSampleSize *= 2;

                while ((halfHeight / 2 >= reqHeight) && (halfWidth / 2 >= reqWidth) && halfHeight > 1 && halfWidth > 1)
                {
                    inSampleSize *= 2;
                    halfHeight = height / inSampleSize;
                    halfWidth = width / inSampleSize;
                }
            }

            return inSampleSize;
        }

        public static Bitmap DecodeSampledBitmapFromFile(string path, int reqWidth, int reqHeight)
        {
            var options = new BitmapFactory.Options
            {
                InJustDecodeBounds = true
            };
            // With InJustDecodeBounds set, this call only fills OutWidth and OutHeight and returns
            // no pixels.
            BitmapFactory.DecodeFile(path, options);

            options.InSampleSize = CalculateInSampleSize(options, reqWidth, reqHeight);
            options.InJustDecodeBounds = false;

            return BitmapFactory.DecodeFile(path, options);
        }

        public static Bitmap DecodeSampledBitmapFromFile(Android.Net.Uri uri, int reqWidth, int reqHeight)
        {
            Stream stream = FileHelper.GetStream(uri);
            var options = new BitmapFactory.Options
            {
                InJustDecodeBounds = true
            };
            BitmapFactory.DecodeStream(stream, null, options);
            int imageWidth = options.OutWidth;
            int imageHeight = options.OutHeight;

            stream.Close();

            // The bounds pass consumed the first stream, so the content is opened again for the
            // real decode.
            stream = FileHelper.GetStream(uri);
            Bitmap bitmap;

            // Only images whose longer side exceeds 1024 pixels are subsampled; smaller images
            // decode at full size whatever reqWidth and reqHeight are.
            if (Math.Max(imageWidth, imageHeight) > 1024)
            {
                options.InSampleSize = CalculateInSampleSize(options, reqWidth, reqHeight);
                options.InJustDecodeBounds = false;
                bitmap = BitmapFactory.DecodeStream(stream, null, options);
            }
            else
            {
                bitmap = BitmapFactory.DecodeStream(stream);
            }

            return bitmap;
        }

        /// <summary>
        /// Downloads on the calling thread; an empty response gives null.
        /// </summary>
        public static Bitmap GetImageBitmapFromUrl(string url)
        {
            Bitmap imageBitmap = null;

            using (var webClient = new WebClient())
            {
                var imageBytes = webClient.DownloadData(url);
                if (imageBytes != null && imageBytes.Length > 0)
                {
                    imageBitmap = BitmapFactory.DecodeByteArray(imageBytes, 0, imageBytes.Length);
                }
            }

            return imageBitmap;
        }

        public static Bitmap GenerateBarcodeBitmapFromCode(string code)
        {
            if (string.IsNullOrWhiteSpace(code))
            {
                return null;
            }

            // Width comes from ResolutionHelper, so that must be initialized first. The extra 200
            // pixels of height leave space for the text that AddTextBelowBitmap draws.
            var writer = new BarcodeWriter
            {
                Format = BarcodeFormat.QR_CODE,
                Options = new EncodingOptions
                {
                    Width = ResolutionHelper.Width,
                    Height = ResolutionHelper.Width + 200,
                    Margin = 0
                },
                Renderer = new BitmapRenderer()
            };

            return writer.Write(code);
        }

        /// <summary>
        /// Draws onto the passed bitmap itself, which must be mutable, and returns that same
        /// instance.
        /// </summary>
        public static Bitmap AddTextBelowBitmap(string code, Bitmap bitmap)
        {
            const int textSize = 50;
            var canvas = new Canvas(bitmap);
            var paint = new Paint();
            canvas.DrawBitmap(bitmap, 0, 0, paint);

            paint.Color = Android.Graphics.Color.Black;
            paint.TextSize = textSize;

            // Centers the text approximately by assuming each character is half the text size
            // wide. For example, "12345" on a 1080-pixel canvas starts at 540 minus 62.5, which is
            // 477.5, with its baseline 40 pixels above the bottom.
            canvas.DrawText(code, (canvas.Width / 2) - ((code.Length * .5f * textSize) / 2),
                canvas.Height - 40, paint);

            return bitmap;
        }

        public static byte[] GetBytesFromBitmap(Bitmap bitmap)
        {
            var stream = new MemoryStream();
            // PNG is lossless, so the quality value 90 has no effect.
            bitmap.Compress(Bitmap.CompressFormat.Png, 90, stream);
            return stream.ToArray();
        }

        /// <summary>
        /// The height follows the source ratio: a 2000 by 1000 bitmap at width 500 gets height 250,
        /// and both values are truncated to integers.
        /// </summary>
        public static Bitmap ResizeImageKeepRatio(Bitmap bitmap, float width)
        {
            float height = width * ((float)bitmap.Height / bitmap.Width);

            return GetResizedBitmap(bitmap, (int)width, (int)height);
        }

        private static Bitmap GetResizedBitmap(Bitmap bm, int newWidth, int newHeight)
        {
            var resizedBitmap = Bitmap.CreateBitmap(newWidth, newHeight, Bitmap.Config.Argb8888);
            float scaleWidth = ((float)newWidth) / bm.Width;
            float scaleHeight = ((float)newHeight) / bm.Height;
            // CREATE A MATRIX FOR THE MANIPULATION
            var matrix = new Matrix();
            // RESIZE THE BIT MAP
            matrix.SetScale(scaleWidth, scaleHeight, 0, 0);

            // "RECREATE" THE NEW BITMAP
            var canvas = new Canvas(resizedBitmap)
            {
                Matrix = matrix
            };
            // The source is drawn through the scaling matrix into a new ARGB_8888 bitmap with
            // filtering, and the source bitmap is left untouched.
            canvas.DrawBitmap(bm, 0, 0, new Paint(PaintFlags.FilterBitmap));

            return resizedBitmap;
        }
    }
}
