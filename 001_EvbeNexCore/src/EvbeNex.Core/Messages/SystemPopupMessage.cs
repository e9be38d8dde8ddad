/*
 * Sends a message text and a SystemPopup kind over the MvvmCross messenger. Both values are fixed
 * by the constructor.
 */
namespace EvbeNex.Core.Messages
{
    using Enums;

    public class SystemPopupMessage : MvvmCross.Plugin.Messenger.MvxMessage
    {
        public SystemPopupMessage(object sender,string message, SystemPopup systemPopupType) : base(sender)
        {
            Message = message;
            SystemPopupType = systemPopupType;
        }
        
        public string Message { get; private set; }
        
        public SystemPopup SystemPopupType { get; private set; }
    }
}
