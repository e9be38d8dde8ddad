// Stand-in for ZXing.Net.Mobile's Android writer, over the real ZXing.Net: renders the encoded matrix into a Bitmap.
using Android.Graphics;
using ZXing.Common;
using ZXing.Rendering;

namespace ZXing.Mobile
{
    /// <summary>
    /// Unlike ZXing.Net.Mobile's writer, this one sets no BitmapRenderer itself; Renderer must be
    /// assigned before Write.
    /// </summary>
    public class BarcodeWriter : BarcodeWriter<Bitmap>
    {
    }

    public class BitmapRenderer : IBarcodeRenderer<Bitmap>
    {
        public Color Foreground { get; set; } = Color.Black;

        public Color Background { get; set; } = Color.White;

        public Bitmap Render(BitMatrix matrix, BarcodeFormat format, string content)
        {
            return Render(matrix, format, content, null);
        }

        public Bitmap Render(BitMatrix matrix, BarcodeFormat format, string content, EncodingOptions options)
        {
            var bitmap = Bitmap.CreateBitmap(matrix.Width, matrix.Height, Bitmap.Config.Argb8888);
            var row = new int[matrix.Width];
            for (var y = 0; y < matrix.Height; y++)
            {
                for (var x = 0; x < matrix.Width; x++)
                {
                    row[x] = matrix[x, y] ? Foreground.ToArgb() : Background.ToArgb();
                }

                bitmap.SetPixels(row, 0, matrix.Width, 0, y, matrix.Width, 1);
            }

            return bitmap;
        }
    }
}
