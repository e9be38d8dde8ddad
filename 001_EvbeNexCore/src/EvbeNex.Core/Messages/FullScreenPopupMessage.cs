/*
 * Sends a title and a FullScreenPopup kind over the MvvmCross messenger. Both values are fixed by
 * the constructor.
 */
namespace EvbeNex.Core.Messages
{
    using Enums;

    public class FullScreenPopupMessage : MvvmCross.Plugin.Messenger.MvxMessage
    {
        public FullScreenPopupMessage(object sender, string title, FullScreenPopup fullScreenPopupType) : base(sender)
        {
            Title = title;
            FullScreenPopup = fullScreenPopupType;
        }

        public string Title { get; private set; }
        
        /// <summary>
        /// This property has the same name as its enum type, which C# allows.
        /// </summary>
        public FullScreenPopup FullScreenPopup { get; private set; }
    }
}
