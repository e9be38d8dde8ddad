/*
 * Uses the base account editor unchanged, with name, email, address and location only.
 */
using EvbeNex.Core.Services.Inteface;

namespace EvbeNex.Core.ViewModels.Settings.EditAccountInfos
{
    public class VietEditAccountInfoViewModel : BaseEditAccountInfoViewModel
    {
        public VietEditAccountInfoViewModel(IAccountService accountService) : base(accountService)
        {
        }
    }
}
