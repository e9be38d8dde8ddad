namespace EvbeNex.Core.Messages
{
    using Enums;

    /// <summary>
    /// Message use to active one item on menu
    /// </summary>
    public class MenuItemActivationMessage : MvvmCross.Plugin.Messenger.MvxMessage
    {
        /// <summary>
        /// Gets and set menuType for binding on view
        /// </summary>
        public MenuType MenuType { get; set; }

        public MenuItemActivationMessage(object sender, MenuType menuType) : base(sender)
        {
            MenuType = menuType;
        }
    }
}
