using MvvmCross.ViewModels;
using EvbeNex.Core.Enums;

namespace EvbeNex.Core.Messages
{
    /// <summary>
    /// Message use for back to previous screen with navigation stack
    /// </summary>
    public class BackMessage : MvvmCross.Plugin.Messenger.MvxMessage
    {
        /// <summary>
        /// Gets menuType of current screen
        /// </summary>
        public MenuType MenuType { get; }

        /// <summary>
        /// Gets next ViewModel
        /// </summary>
        public IMvxViewModel ViewModel { get; }

        public BackMessage(object sender, MenuType menuType, IMvxViewModel viewModel) : base(sender)
        {
            MenuType = menuType;
            ViewModel = viewModel;
        }
    }
}
