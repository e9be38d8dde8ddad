using MvvmCross.ViewModels;
using EvbeNex.Core.Helpers;
using EvbeNex.Shared.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.Models
{
    /// <summary>
    /// Model that stores a data and a state of an Order that is being created by an User
    /// </summary>
    public class OrderModel : MvxNotifyPropertyChanged
    {
        private BaseCustomerCodeDto _customerCode;

        private MvxObservableCollection<OrderItemLineModel> _itemLines;

        public BaseCustomerCodeDto CustomerCode
        {
            get => _customerCode;
            set => SetProperty(ref _customerCode, value);
        }

        public MvxObservableCollection<OrderItemLineModel> ItemLines
        {
            get => _itemLines;
            set => SetProperty(ref _itemLines, value);
        }

        public List<Stock> Stocks { get; private set; }

        /// <summary>
        /// Gets the number of distinct ProductCode in ItemLines
        /// </summary>
        public int NumberOfProductCode => ItemLines.Select(g => g.ProductCode).Distinct().Count();

        public OrderModel(BaseCustomerCodeDto customerCode, IEnumerable<OrderItemLineModel> orderItemLines, IEnumerable<Stock> stocks)
        {
            CustomerCode = customerCode;
            ItemLines = new MvxObservableCollection<OrderItemLineModel>(orderItemLines);
            Stocks = stocks.ToList(); // we need to copy fields of complete Stocks into a local mutable list, because we will need to edit an item when change the quantity on UI
        }

        /// <summary>
        /// Remove an <see cref="OrderItemLineModel"/> at a specific index
        /// </summary>
        /// <param name="index">Removed index</param>
        public void RemoveOrderItemLine(int index)
        {
            ItemLines.RemoveAt(index);

            RefreshProductCodeOrdinals(index);
        }

        /// <summary>
        /// Insert an <see cref="OrderItemLineModel"/> at a specific index
        /// </summary>
        /// <param name="productCodeId">Id of the product code</param>
        /// <param name="productCode">ProductCode</param>
        /// <param name="orderType"><see cref="OrderType"/></param>
        /// <param name="packageWeight">PackageWeight</param> 
        /// <param name="requestedDeliveryDate">RequestedDeliveryDate</param>
        /// <param name="quantity">Quantity</param>
        /// <param name="index">Inserted index</param>
        public void InsertOrderItemLine(int index, Guid productCodeId, string productCode, OrderType orderType, double unitPrice, double packageWeight, DateTime requestedDeliveryDate, int quantity)
        {
            OrderItemLineModel previousOrderItemLine = null;
            int productCodeOrdinal = 0;
            if (index > 0)
            {
                previousOrderItemLine = ItemLines[index - 1];
                productCodeOrdinal = ItemLines[index - 1].ProductCodeOrdinal;
            }
            if (previousOrderItemLine != null && previousOrderItemLine.ProductCode == productCode)
            {
                ItemLines.Insert(index, new OrderItemLineModel(productCodeOrdinal, productCodeId, productCode, orderType, unitPrice, packageWeight, requestedDeliveryDate, quantity));
            }
            else
            {
                ItemLines.Insert(index, new OrderItemLineModel(productCodeOrdinal + 1, productCodeId, productCode, orderType, unitPrice, packageWeight, requestedDeliveryDate, quantity));
                RefreshProductCodeOrdinals(index); // need to refresh all the following ProductCode ordinals
            }
        }

        /// <summary>
        /// Add or accumulate product code quantity the a specific requested delivery date
        /// </summary>
        /// <param name="productCodeId">Id of the product code</param>
        /// <param name="productCode">ProductCode</param>
        /// <param name="orderType">OrderType</param>
        /// <param name="packageWeight">PackageWeight</param> 
        /// <param name="requestedDeliveryDate">RequestedDeliveryDate</param>
        /// <param name="quantity">Quantity</param>
        public void AccumulateOrderItemLine(Guid productCodeId, string productCode, OrderType orderType, double unitPrice, double packageWeight, DateTime requestedDeliveryDate, int quantity)
        {
            var existingItemLine = ItemLines.FirstOrDefault(i => i.ProductCode == productCode && i.RequestedDeliveryDate.Date == requestedDeliveryDate.Date);

            if (existingItemLine == null)
            {
                var lastProductCodeMatchingItemLine = ItemLines.LastOrDefault(i => i.ProductCode == productCode);
                if (lastProductCodeMatchingItemLine == null)
                {
                    InsertOrderItemLine(ItemLines.Count, productCodeId, productCode, orderType, unitPrice, packageWeight, requestedDeliveryDate, quantity);
                }
                else
                {
                    int lastProductCodeMatchingItemLineIndex = ItemLines.IndexOf(lastProductCodeMatchingItemLine);
                    InsertOrderItemLine(lastProductCodeMatchingItemLineIndex + 1, productCodeId, productCode, orderType, unitPrice, packageWeight, requestedDeliveryDate, quantity);
                }
            }
            else
            {
                existingItemLine.Quantity += quantity;
            }
        }

        /// <summary>
        /// Recalculate product code ordinals because the ItemLines have been edited
        /// </summary>
        /// <param name="startIndex">Start index of the re-calculation loop</param>
        public void RefreshProductCodeOrdinals(int startIndex)
        {
            if (startIndex == ItemLines.Count) // avoid exception when calling this method with ItemLines.Count
            {
                return;
            }

            int productCodeOrdinal = 0;
            if (startIndex > 0)
            {
                productCodeOrdinal = ItemLines[startIndex - 1].ProductCodeOrdinal;
                if (ItemLines[startIndex].ProductCode != ItemLines[startIndex - 1].ProductCode) // if ProductCode at startIndex is changed compared to the previous one
                {
                    productCodeOrdinal++;
                }
            }
            ItemLines[startIndex].ProductCodeOrdinal = productCodeOrdinal; // mandatory because we might come from "foreach over all ItemLines", in this case where no re-calculate needed, we still need to set it to the OrderItemLine

            for (int i = startIndex + 1; i < ItemLines.Count; ++i)
            {
                if (ItemLines[i].ProductCode != ItemLines[i - 1].ProductCode) // if ProductCode at next index is changed
                {
                    productCodeOrdinal++;
                }
                ItemLines[i].ProductCodeOrdinal = productCodeOrdinal;
            }
        }

        /// <summary>
        /// Add or update the product code data to stock
        /// </summary>
        /// <param name="productCode">Product code</param>
        /// <param name="quantity">The stock quantity</param>
        public void AddStockItem(string productCode, int quantity)
        {
            Stock existingStock = Stocks.FirstOrDefault(s => s.ProductCode == productCode);
            if (existingStock == null)
            {
                Stocks.Add(new Stock(productCode, quantity));
            }
            else
            {
                existingStock.Quantity = quantity;
            }
        }
    }
}
