/*
 * Produces PNG bytes of a QR code for a code string, and ImageHelper does the rendering and
 * encoding. A null, empty or whitespace code gives null instead of bytes.
 */
using EvbeNex.Core.Helpers.Interface;

namespace EvbeNex.Droid.Helpers
{
    public class BarcodeHelper : IBarcodeHelper
    {
        public byte[] GenerateBarcode(string code)
        {
            if (string.IsNullOrWhiteSpace(code))
            {
                return null;
            }

            var bitmap = ImageHelper.GenerateBarcodeBitmapFromCode(code);
            return ImageHelper.GetBytesFromBitmap(bitmap);
        }

        public byte[] GenerateBarcodeWithText(string code)
        {
            if (string.IsNullOrWhiteSpace(code))
            {
                return null;
            }

            var bitmap = ImageHelper.GenerateBarcodeBitmapFromCode(code);
            // The code text is painted onto the same bitmap near its bottom edge before encoding.
            var bitmapWithText = ImageHelper.AddTextBelowBitmap(code, bitmap);
            return ImageHelper.GetBytesFromBitmap(bitmapWithText);
        }
    }
}
