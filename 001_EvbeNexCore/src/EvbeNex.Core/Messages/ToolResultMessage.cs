/*
 * Messenger message that carries the values entered in the tools screen, so a receiver can fill
 * the screen in again. Each picked item is kept as a pair of its display text and its Guid id.
 * Numbers and weights stay as the raw strings the user typed.
 */
namespace EvbeNex.Core.Messages
{
    using System;
    using MvvmCross.Plugin.Messenger;

    /// <summary>
    /// What the user entered in the tools screen, kept to fill it in again
    /// </summary>
    public class ToolResultMessage : MvxMessage
    {
        public ToolResultMessage(object sender) : base(sender)
        {
        }

        /// <summary>
        /// CattleValue is the text shown for the pick and CattleId is its id. The subtype, phase
        /// and product pairs below follow the same pattern.
        /// </summary>
        public string CattleValue { get; set; }

        public Guid CattleId { get; set; }

        public string AnimalSubtype1Value { get; set; }

        public Guid AnimalSubtype1ValueId { get; set; }

        /// <summary>
        /// Counts are kept unparsed, so a receiver can put back exactly what was typed, invalid
        /// input included.
        /// </summary>
        public string TotalNumberValue { get; set; }

        public DateTime StartedDateValue { get; set; }

        public DateTime EndDateValue { get; set; }

        public string TotalToExamineValue { get; set; }

        public string CattlePhaseValue { get; set; }

        public Guid CattlePhaseValueId { get; set; }

        public string ProductUsedValue { get; set; }

        public Guid ProductUsedValueId { get; set; }

        public string TotalProductUsedValue { get; set; }

        public string TotalWeightBefore { get; set; }

        public string TotalWeightAfter { get; set; }
    }
}
