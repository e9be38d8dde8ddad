/*
 * Sends a show or hide flag with a message text over the MvvmCross messenger. Both values are
 * fixed by the constructor.
 */
namespace EvbeNex.Core.Messages
{
    public class IndicatorMessage : MvvmCross.Plugin.Messenger.MvxMessage
    {
        public IndicatorMessage(object sender, bool isShown, string message) : base(sender)
        {
            IsShown = isShown;
            Message = message;
        }

        public bool IsShown { get; private set; }

        public string Message { get; private set; }
    }
}
