/*
 * Carries a FilterData payload over the MvvmCross messenger; it cannot be reassigned outside the
 * class.
 */
namespace EvbeNex.Core.Messages
{
    using DataModels;

    public class FilterMessage : MvvmCross.Plugin.Messenger.MvxMessage
    {
        public FilterMessage(object sender, FilterData filterData) : base(sender)
        {
            FilterData = filterData;
        }

        public FilterData FilterData { get; private set; }
    }
}
