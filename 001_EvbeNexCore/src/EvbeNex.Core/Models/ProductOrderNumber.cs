namespace EvbeNex.Core.Models
{
    using System.Collections.Generic;

    /// <summary>
    /// This class for OrderNumbers in PickandPack
    /// </summary>
    public class ProductOrderNumber
    {
        /// <summary>
        /// Initializes product customer code data
        /// </summary>
        public List<string> OrderNumbers { get; set; }

        /// <summary>
        /// Gets or sets the selected order's id
        /// </summary>
        public string SelectedOrder { get; set; }
    }
}
