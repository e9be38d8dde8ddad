namespace EvbeNex.Core.Messages
{
    public class ChangeTitleMessage : MvvmCross.Plugin.Messenger.MvxMessage
    {
        /// <summary>
        /// Gets or sets title for menu
        /// </summary>
        public string Title { get; set; }

        public ChangeTitleMessage(object sender, string title) : base(sender)
        {
            Title = title;
        }
    }
}
