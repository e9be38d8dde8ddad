/*
 * A messenger signal whose MenuType the sender sets after construction.
 */
using EvbeNex.Core.Enums;

namespace EvbeNex.Core.Messages
{
    public class MenuItemClickMessage : MvvmCross.Plugin.Messenger.MvxMessage
    {
        /// <summary>
        /// The constructor does not set this public field, so it keeps the enum's default value
        /// unless the sender assigns it.
        /// </summary>
        public MenuType MenuType;

        public MenuItemClickMessage(object sender) : base(sender)
        {
        }
    }
}
