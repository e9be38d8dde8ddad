namespace EvbeNex.Core.Models
{
    using System.Collections.Generic;

    /// <summary>
    /// Represents wrapper of data for chart
    /// </summary>
    public class ChartData
    {
        /// <summary>
        /// Gets or sets Unit title
        /// </summary>
        public string UnitTitle { get; set; }

        /// <summary>
        /// Gets or sets max figure in chart
        /// </summary>
        public double MaxBoundValue { get; set; }

        /// <summary>
        /// Gets or sets number of base lines
        /// </summary>
        public int NumberOfBaseLines { get; set; }

        /// <summary>
        /// Gets or sets values on X axis
        /// </summary>
        public List<string> XAxisLabels { get; set; }

        /// <summary>
        /// Gets or sets the data values
        /// </summary>
        public Dictionary<string, double> Values { get; set; }
    }
}
