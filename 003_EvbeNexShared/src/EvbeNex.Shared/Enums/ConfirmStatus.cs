/*
 * Whether something was confirmed; NotConfirmed is 0, the default value.
 */
namespace EvbeNex.Shared.Enums
{
    public enum ConfirmStatus
    {
        NotConfirmed,
        Confirmed
    }
}
