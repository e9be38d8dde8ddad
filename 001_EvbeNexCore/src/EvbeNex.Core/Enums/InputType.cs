/*
 * Kinds of text entry field; Default is the zero value.
 */
namespace EvbeNex.Core.Enums
{
    public enum InputType
    {
        Default,
        Phone,
        Email,
        Password,
        Number
    }
}
