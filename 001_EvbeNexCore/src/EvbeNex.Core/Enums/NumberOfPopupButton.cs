/*
 * One has value 0 and Two has value 1, so casting to int gives no button count.
 */
namespace EvbeNex.Core.Enums
{
    public enum NumberOfPopupButton
    {
        One,
        Two
    }
}
