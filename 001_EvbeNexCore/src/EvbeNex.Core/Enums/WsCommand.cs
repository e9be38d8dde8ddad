/*
 * Command kinds passed with an ApiStatus to IDataModel's RaiseDataReceived and
 * RaiseDataAdvanceSearchFilterReceived.
 */
namespace EvbeNex.Core.Enums
{
    public enum WsCommand
    {
        Login,
        Logout,
        Register,
        UpdateUser,
        Product,
        FilterProduct,
        AddFavorite,
        RemoveFavorite,
        News
    }
}
