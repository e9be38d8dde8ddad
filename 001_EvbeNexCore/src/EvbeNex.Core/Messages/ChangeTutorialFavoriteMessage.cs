namespace EvbeNex.Core.Messages
{
    using System;

    /// <summary>
    /// Message to change favorite value of items
    /// </summary>
    public class ChangeTutorialFavoriteMessage : MvvmCross.Plugin.Messenger.MvxMessage
    {
        /// <summary>
        /// Gets or sets Tutorial id
        /// </summary>
        public Guid ItemId { get; set; }

        /// <summary>
        /// Gets or sets flag to identify favorite value
        /// </summary>
        public bool IsFavorite { get; set; }

        public ChangeTutorialFavoriteMessage(object sender, Guid id, bool isFavorite) : base(sender)
        {
            ItemId = id;
            IsFavorite = isFavorite;
        }
    }
}
