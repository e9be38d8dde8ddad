/*
 * States of a support request: New, which is 0, Received or Answered.
 */
namespace EvbeNex.Shared.Enums
{
    public enum SupportStatus
    {
        New,
        Received,
        Answered
    }
}
