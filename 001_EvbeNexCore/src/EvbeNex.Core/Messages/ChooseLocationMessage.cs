namespace EvbeNex.Core.Messages
{
    /// <summary>
    /// Message to identify choose location.
    /// </summary>
    public class ChooseLocationMessage : MvvmCross.Plugin.Messenger.MvxMessage
    {
        public ChooseLocationMessage(object sender) : base(sender)
        {
        }
    }
}
