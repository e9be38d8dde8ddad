/*
 * Messenger message with no data; its arrival alone signals that the order list should update.
 */
namespace EvbeNex.Core.Messages
{
    using MvvmCross.Plugin.Messenger;

    public class UpdateOrderListMessage : MvxMessage
    {
        public UpdateOrderListMessage(object sender) : base(sender)
        {
        }
    }
}
