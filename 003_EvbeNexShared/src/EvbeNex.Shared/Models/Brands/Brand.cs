/*
 * Serializable brand record with a name, a visibility flag and an optional product list;
 * ProductsFromIndex pages through the products and AddProducts appends to them, creating the list
 * on first use.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Linq;

namespace EvbeNex.Shared.Models
{
    [DataContract]
    public class Brand : BaseDto
    {
        [DataMember(Name = "Name", IsRequired = true)]
        public string Name { get; set; }

        [DataMember(Name = "IsVisible", IsRequired = true)]
        public bool IsVisible { get; set; }

        [DataMember(Name = "Products")]
        public ICollection<ProductDto> Products { get; set; }

        #region Functions

        public List<ProductDto> ProductsFromIndex(int index, int count)
        {
            // If Products is null or index is at or past the end, the method returns an empty
            // list.
            if (this.Products != null && this.Products.Count > index)
            {
                // Count is clamped to what remains after index: with 5 products, index 3 and count
                // 10 this takes GetRange(3, 2) from a copied list.
                return this.Products.ToList().GetRange(index, Math.Min(count, this.Products.Count - index));
            }

            return new List<ProductDto>();
        }

        public void AddProducts(ICollection<ProductDto> products)
        {
            // Null or empty input returns early and leaves Products as it was, even if it is null.
            if (products == null || !products.Any())
            {
                return;
            }

            if (this.Products == null)
            {
                this.Products = new List<ProductDto>();
            }

            foreach (var brand in products)
            {
                this.Products.Add(brand);
            }
        }

        #endregion
    }
}
