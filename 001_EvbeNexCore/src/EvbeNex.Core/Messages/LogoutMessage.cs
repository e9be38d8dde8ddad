/*
 * A payload-free messenger signal, so subscribers react to its type alone.
 */
namespace EvbeNex.Core.Messages
{
    public class LogoutMessage : MvvmCross.Plugin.Messenger.MvxMessage
    {
        public LogoutMessage(object sender) : base(sender)
        {
        }
    }
}
