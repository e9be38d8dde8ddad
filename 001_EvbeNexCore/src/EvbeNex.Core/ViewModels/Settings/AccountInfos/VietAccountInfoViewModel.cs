/*
 * Account info view model that adds nothing to its base and only passes the account service
 * through.
 */
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.Models.Localization;


namespace EvbeNex.Core.ViewModels.Settings.AccountInfos
{
    public class VietAccountInfoViewModel : BaseAccountInfoViewModel
    {
        public VietAccountInfoViewModel(IAccountService accountService) : base(accountService)
        {
        }
    }
}
