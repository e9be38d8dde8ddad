/*
 * Kinds of attached file: an image or a PDF.
 */
namespace EvbeNex.Shared.Enums
{
    public enum FileType
    {
        Image,
        Pdf
    }
}
