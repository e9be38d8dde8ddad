namespace EvbeNex.Core.Models
{
    using EvbeNex.Shared.Enums;
    using EvbeNex.Shared.Models;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Use is advanced filter for order screen.
    /// </summary>
    public class OrderFilter
    {
        /// <summary>
        /// Gets or sets a value to specific if filtering by status
        /// </summary>
        public OrderStatus Status { get; set; } = OrderStatus.All;

        /// <summary>
        /// Gets specific if filtering by status
        /// </summary>
        public bool HasStatusFilter => Status != OrderStatus.All;

        /// <summary>
        /// Gets or sets the creator's Guid value
        /// </summary>
        public Guid? CreatorId { get; set; }

        /// <summary>
        /// Gets a value to specific if filtering by creator
        /// </summary>
        public bool HasCreatorFilter => CreatorId != null;

        /// <summary>
        /// Gets or sets a list of available creator
        /// </summary>
        public List<OrderCreatorDto> AvailableCreators { get; set; } = new List<OrderCreatorDto>();

        /// <summary>
        /// Gets number of applied filter conditions
        /// </summary>
        public int FilterCount => (HasStatusFilter ? 1 : 0) + (HasCreatorFilter ? 1 : 0);

        /// <summary>
        /// Reset all filter conditions
        /// </summary>
        public void Reset()
        {
            Status = OrderStatus.All;
            CreatorId = null;
        }
    }
}
