/*
 * Carries a FilterData payload over the MvvmCross messenger, set once in the constructor.
 */
namespace EvbeNex.Core.Messages
{
    using DataModels;

    public class AdvanceFilterMessage : MvvmCross.Plugin.Messenger.MvxMessage
    {
        public AdvanceFilterMessage(object sender, FilterData filterData) : base(sender)
        {
            FilterData = filterData;
        }

        public FilterData FilterData { get; private set; }
    }
}
