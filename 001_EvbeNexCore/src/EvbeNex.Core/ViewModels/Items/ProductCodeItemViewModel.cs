/*
 * A row showing a product's code and name. A tap passes its OrderedProduct to the supplied
 * callback, which may be null, and the row keeps no selection state.
 */
using System;
using EvbeNex.Core.Models;

namespace EvbeNex.Core.ViewModels.Items
{
    public class ProductCodeItemViewModel : BaseItemViewModel
    {
        #region Properties

        private readonly OrderedProduct _orderedProduct;
        private readonly Action<OrderedProduct> _clickAction;

        #endregion Properties

        #region Functions

        public string ProductCode => _orderedProduct.ProductCode.Code;

        public string ProductName => _orderedProduct.ProductCode.Name;

        public ProductCodeItemViewModel(OrderedProduct product, Action<OrderedProduct> clickAction)
        {
            _orderedProduct = product;
            _clickAction = clickAction;
        }

        protected override void OnItemClick()
        {
            _clickAction?.Invoke(_orderedProduct);
        }

        #endregion Functions
    }
}
