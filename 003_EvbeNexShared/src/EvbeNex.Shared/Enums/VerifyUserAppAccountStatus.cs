/*
 * StatusHelper casts server numbers to these members, so their declared order fixes each code.
 */
namespace EvbeNex.Shared.Enums
{
    public enum VerifyUserAppAccountStatus
    {
        Success,
        NullOrEmpty,
        NotFound,
        Exists,
        Conflict,
        InValidPhone,
        Limit,
        AccountLocked,
        UserNotLogin,
        UserConflict,
        InternalServerError
    }
}
