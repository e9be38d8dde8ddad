/*
 * Messenger message that hands a search keyword from its sender to whoever subscribes.
 */
namespace EvbeNex.Core.Messages
{
    using MvvmCross.Plugin.Messenger;

    public class TriggerSearchMessage : MvxMessage
    {
        public TriggerSearchMessage(object sender, string keyword) : base(sender)
        {
            Keyword = keyword;
        }

        public string Keyword { get; set; }
    }
}
