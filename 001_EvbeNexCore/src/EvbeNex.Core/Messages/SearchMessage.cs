/*
 * Sends a focus flag and an optional keyword over the messenger. Both properties remain publicly
 * settable.
 */
namespace EvbeNex.Core.Messages
{
    using MvvmCross.Plugin.Messenger;

    public class SearchMessage : MvxMessage
    {
        /// <summary>
        /// If no keyword is passed it stays null, so a focus-only message has no keyword.
        /// </summary>
        public SearchMessage(object sender, bool isFocused, string keyword = null) : base(sender)
        {
            IsFocused = isFocused;
            Keyword = keyword;
        }

        public bool IsFocused { get; set; }

        public string Keyword { get; set; }
    }
}
