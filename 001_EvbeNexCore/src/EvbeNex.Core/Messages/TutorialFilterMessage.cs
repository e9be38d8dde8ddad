/*
 * Messenger message that passes a GuidanceFilter to subscribers. Filter has a private setter, so
 * it can only be given through the constructor.
 */
namespace EvbeNex.Core.Messages
{
    using EvbeNex.Shared.Models;
    using MvvmCross.Plugin.Messenger;

    public class TutorialFilterMessage : MvxMessage
    {
        public TutorialFilterMessage(object sender, GuidanceFilter filter) : base(sender)
        {
            Filter = filter;
        }

        public GuidanceFilter Filter { get; private set; }
    }
}
