/*
 * Sends a Type, a callback, a title and a back-icon flag over the MvvmCross messenger. All four
 * are fixed in the constructor and cannot be reassigned from outside.
 */
namespace EvbeNex.Core.Messages
{
    using System;

    public class DetailMessage : MvvmCross.Plugin.Messenger.MvxMessage
    {
        public DetailMessage(object sender, Type type, Action callback, string title, bool backIconShown) : base(sender)
        {
            Type = type;
            Callback = callback;
            Title = title;
            BackIconShown = backIconShown;
        }

        public Type Type { get; private set; }

        /// <summary>
        /// The constructor does not check for null, so a subscriber must handle a missing callback.
        /// </summary>
        public Action Callback { get; private set; }

        public string Title { get; private set; }
        
        public bool BackIconShown { get; private set; }
    }
}
