/*
 * A choice row for one package type of a product. Selection is kept in a static field shared by
 * all package-type rows, so selecting one row clears the previous one. A tap selects the row and
 * then hands its OrderedProduct to the supplied callback.
 */
using System;
using EvbeNex.Core.Models;

namespace EvbeNex.Core.ViewModels.Items
{
    public class PackageTypeItemViewModel : BaseItemViewModel
    {
        #region Properties

        private bool _isSelected;
        private static PackageTypeItemViewModel _selectedViewModel;
        private readonly Action<OrderedProduct> _itemClickAction;
        private readonly OrderedProduct _orderedProduct;

        #endregion Properties

        #region Functions

        /// <summary>
        /// Products with a weight show their packaging type, and those without show the localized
        /// Bulk label.
        /// </summary>
        public string PackageType => _orderedProduct.ProductCode.Weight.HasValue ? _orderedProduct.ProductCode.PackagingType : Strings["Bulk"];

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                RaisePropertyChanged("IsSelected");
                if (value)
                {
                    if (_selectedViewModel != null && _selectedViewModel != this)
                    {
                        // The recursion stops here because this call passes false.
                        _selectedViewModel.IsSelected = false;
                    }

                    _selectedViewModel = this;
                }
            }
        }

        public PackageTypeItemViewModel(OrderedProduct orderedProduct, Action<OrderedProduct> itemClickAction)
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
