/*
 * Sends a title, a message and a PopupType over the MvvmCross messenger. All three values are
 * fixed by the constructor.
 */
namespace EvbeNex.Core.Messages
{
    using Enums;

    public class PopupMessage : MvvmCross.Plugin.Messenger.MvxMessage
    {
        public PopupMessage(object sender, string title, string message, PopupType popupType) : base(sender)
        {
            Title = title;
            Message = message;
            PopupType = popupType;
        }

        public string Title { get; private set; }

        public string Message { get; private set; }

        public PopupType PopupType { get; private set; }
    }
}
