/*
 * Messenger message with no data; its arrival alone signals that the user info has changed.
 */
namespace EvbeNex.Core.Messages
{
    using MvvmCross.Plugin.Messenger;

    public class UpdateUserInfoMessage : MvxMessage
    {
        public UpdateUserInfoMessage(object sender) : base(sender)
        {
        }
    }
}
