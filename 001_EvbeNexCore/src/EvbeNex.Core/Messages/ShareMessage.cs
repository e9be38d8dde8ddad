/*
 * Sends a title, content text and a content URL over the MvvmCross messenger. All three properties
 * remain publicly settable after construction.
 */
namespace EvbeNex.Core.Messages
{
    using MvvmCross.Plugin.Messenger;

    public class ShareMessage : MvxMessage
    {
        public string Title { get; set; }

        public string Content { get; set; }

        public string ContentUrl { get; set; }

        public ShareMessage(object sender, string title, string content, string contentUrl) : base(sender)
        {
            Title = title;
            Content = content;
            ContentUrl = contentUrl;
        }
    }
}
