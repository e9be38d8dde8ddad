/*
 * Declares two ways to turn a code string into barcode bytes.
 */
namespace EvbeNex.Core.Helpers.Interface
{
    public interface IBarcodeHelper
    {
        byte[] GenerateBarcode(string code);

        byte[] GenerateBarcodeWithText(string code);

    }
}
