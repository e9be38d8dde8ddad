/*
 * Origin marker held in IDataModel.FromScreen; None is the zero default.
 */
namespace EvbeNex.Core.Enums
{
    public enum JumpFromScreen
    {
        None,
        FromEnterPhoneScreen
    }
}
