/*
 * Models a product chosen for an order, with its product code, unit price, optional stock and
 * per-date delivery items. SumWeight adds each item's weight, which the item works out from the
 * product code's order type and unit weight. The stock text looks up the current user's weight
 * unit from the MvvmCross IoC container, so that container must be set up first. Clone builds a
 * separate copy that can be edited without affecting this instance.
 */
namespace EvbeNex.Core.Models
{
    using DataModels;
    using Helpers;
    using EvbeNex.Shared.Models;
    using MvvmCross;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Contains information about a product that was selected to place an Order
    /// </summary>
    public class OrderedProduct
    {
        public ProductCodeDto ProductCode { get; set; }

        public double UnitPrice { get; set; }

        /// <summary>
        /// Null means no delivery dates are chosen: SumWeight counts it as 0 and Clone keeps it
        /// null.
        /// </summary>
        public List<RequestedDeliveryDateItem> RequestedDeliveryDateItems { get; set; } = null;

        public int? Stock { get; set; }

        /// <summary>
        /// Sum weight from list of requested delivery date items
        /// </summary>
        public double SumWeight
        {
            get
            {
                double sumWeight = 0;
                if (RequestedDeliveryDateItems != null)
                {
                    foreach (RequestedDeliveryDateItem item in RequestedDeliveryDateItems)
                    {
                        // ProductCode must be set here, or this line throws once any item exists.
                        sumWeight += item.GetWeight(ProductCode.OrderType, ProductCode.Weight);
                    }
                }
                return sumWeight;
            }
        }

        public string GetDisplayStockSumWeight()
        {
            // Needs a registered IDataModel whose CurrentUser is not null.
            return WeightUnitHelper.GetStockWeightValueWithSuffixAndUnit(ProductCode.Weight, Stock, Mvx.IoCProvider.Resolve<IDataModel>().CurrentUser.WeightUnit);
        }

        public OrderedProduct Clone()
        {
            // The copy shares no list or item objects with this instance. Product code properties
            // not listed below are not copied, and each item is rebuilt from its quantity and date
            // alone.
            return new OrderedProduct
            {
                ProductCode = new ProductCodeDto
                {
                    Id = ProductCode.Id,
                    Code = ProductCode.Code,
                    Name = ProductCode.Name,
                    PackagingType = ProductCode.PackagingType,
                    ProductId = ProductCode.ProductId,
                    CategoryId = ProductCode.CategoryId,
                    ImagePath = ProductCode.ImagePath,
                    Weight = ProductCode.Weight,
                    Millimeter = ProductCode.Millimeter,
                    OrderType = ProductCode.OrderType,
                },
                UnitPrice = UnitPrice,
                RequestedDeliveryDateItems = RequestedDeliveryDateItems
                    ?.Select(r => new RequestedDeliveryDateItem(r.Quantity, r.RequestedDeliveryDate))
                    .ToList(),
                Stock = Stock,
            };
        }
    }
}
