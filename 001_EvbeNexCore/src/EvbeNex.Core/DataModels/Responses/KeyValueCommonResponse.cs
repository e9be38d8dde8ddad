namespace EvbeNex.Core.DataModels.Responses
{
    /// <summary>
    /// One choice of a drop-down popup (customer, type of visit, report status, sales man...), passed to the popup and back
    /// </summary>
    public class KeyValueCommonResponse
    {
        public string Key { get; set; }

        public string Value { get; set; }

        public string CustomerCode { get; set; }

        /// <summary>
        /// Whether the popup offers the "All" choice
        /// </summary>
        public bool IsContaintAll { get; set; }

        /// <summary>
        /// Whether the popup was opened from the received reports screen
        /// </summary>
        public bool JumFromReceivedReport { get; set; }
    }
}
