/*
 * A payload-free messenger signal, so subscribers react to its type alone.
 */
namespace EvbeNex.Core.Messages
{
    public class BackToProRequestMessage : MvvmCross.Plugin.Messenger.MvxMessage
    {
        public BackToProRequestMessage(object sender) : base(sender)
        {
        }
    }
}
