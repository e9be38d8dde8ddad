/*
 * Sends one toast text over the MvvmCross messenger; the text is fixed by the constructor.
 */
namespace EvbeNex.Core.Messages
{
    public class ToastMessage : MvvmCross.Plugin.Messenger.MvxMessage
    {
        public ToastMessage(object sender, string toastText) : base(sender)
        {
            ToastText = toastText;
        }

        public string ToastText { get; private set; }
    }
}
