/*
 * A payload-free messenger signal, so subscribers react to its type alone.
 */
namespace EvbeNex.Core.Messages
{
    public class LoginMessage : MvvmCross.Plugin.Messenger.MvxMessage
    {
        public LoginMessage(object sender) : base(sender)
        {
        }
    }
}
