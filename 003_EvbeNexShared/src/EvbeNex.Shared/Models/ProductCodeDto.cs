/*
 * Product code entry with name, packaging, optional product and category links, image, weight, a
 * Millimeter value and an order type; it has no DataContract attributes, so its members serialize
 * under their own property names by default.
 */
using System;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Shared.Models
{
    public class ProductCodeDto
    {
        public Guid Id { get; set; }

        public string Code { get; set; }

        public string Name { get; set; }

        public string PackagingType { get; set; }

        public Guid? ProductId { get; set; }

        public Guid? CategoryId { get; set; }

        public string ImagePath { get; set; }

        public double? Weight { get; set; }

        public double? Millimeter { get; set; }

        public OrderType OrderType { get; set; }
    }
}
