/*
 * A payload-free messenger signal, so subscribers react to its type alone.
 */
namespace EvbeNex.Core.Messages
{
    using MvvmCross.Plugin.Messenger;

    public class ClearSearchMessage : MvxMessage
    {
        public ClearSearchMessage(object sender) : base(sender)
        {
        }
    }
}
