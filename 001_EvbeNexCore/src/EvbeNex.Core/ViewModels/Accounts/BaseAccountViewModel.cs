using EvbeNex.Core.ViewModels.Base;

namespace EvbeNex.Core.ViewModels.Accounts
{
    /// <summary>
    /// Base ViewModel of the account screens shown before log-in (login, registration, verification, forgot password)
    /// </summary>
    public abstract class BaseAccountViewModel : UtilityViewModel
    {
        /// <summary>
        /// Back button closes the account screen and hides its indicator
        /// </summary>
        protected override void OnBackCommand()
        {
            CloseIndicator();
            base.OnBackCommand();
        }
    }
}
