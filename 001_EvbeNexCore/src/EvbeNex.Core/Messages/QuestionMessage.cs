/*
 * Sends a SupportRequestFilter over the MvvmCross messenger. The filter is fixed by the
 * constructor, while the three string values stay null until a caller sets them.
 */
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.Messages
{
    public class QuestionMessage : MvvmCross.Plugin.Messenger.MvxMessage
    {
        public QuestionMessage (object sender, SupportRequestFilter filterData) : base(sender)
        {
            FilterData = filterData;
        }
        
        public SupportRequestFilter FilterData { get; private set; }
        
        public string TimeValue { get; set; }
        
        public string StatusValue { get; set; }
        
        public string VoteValue { get; set; }
    }
}
