/*
 * A choice row for one pellet size, shown as the product code's Millimeter value. It keeps its own
 * static selected row, separate from the package-type rows. Choosing a size clears the previous
 * size and then passes the OrderedProduct to the callback.
 */
using System;
using EvbeNex.Core.Models;

namespace EvbeNex.Core.ViewModels.Items
{
    public class PelletSizeItemViewModel : BaseItemViewModel
    {
        #region Properties

        private bool _isSelected;
        private static PelletSizeItemViewModel _selectedViewModel;
        private readonly OrderedProduct _orderedProduct;
        private readonly Action<OrderedProduct> _itemClickAction;


        #endregion Properties

        #region Functions

        public string Size => _orderedProduct.ProductCode.Millimeter.ToString();

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                // The change is raised before the previous row is cleared, so both rows notify
                // their views.
                RaisePropertyChanged("IsSelected");
                if (value)
                {
                    if (_selectedViewModel != null && _selectedViewModel != this)
                    {
                        _selectedViewModel.IsSelected = false;
                    }

                    _selectedViewModel = this;
                }
            }
        }

        public PelletSizeItemViewModel(OrderedProduct orderedProduct, Action<OrderedProduct> itemClickAction)
        {
            _orderedProduct = orderedProduct;
            _itemClickAction = itemClickAction;
        }

        protected override void OnItemClick()
        {
            IsSelected = true;
            _itemClickAction?.Invoke(_orderedProduct);
        }

        #endregion Functions
    }
}
