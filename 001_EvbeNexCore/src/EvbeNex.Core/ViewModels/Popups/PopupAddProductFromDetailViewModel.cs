/*
 * Add-product popup with up to two steps: the user picks a pellet size, then a package type for
 * that size. If no code has a positive size, the user picks a package directly from all codes.
 * Prepare builds the first list, picking a pellet rebuilds the package list, and picking a package
 * hands the code to InitProductCodeContent in the base class. On OK, each list that is shown must
 * have a selection before the base delivery-date checks run.
 */
using EvbeNex.Core.Models;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Models;
using System.Collections.Generic;
using System.Linq;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupAddProductFromDetailViewModel : BasePopupOrderViewModel
    {
        /// <summary>
        /// All codes from Prepare, kept so the package list can be filtered by size when a pellet
        /// is picked.
        /// </summary>
        private List<ProductCodeDto> _productCodes;

        private List<PelletSizeItemViewModel> _pelletSizeItemViewModels;
        public List<PelletSizeItemViewModel> PelletSizeItemViewModels
        {
            get => _pelletSizeItemViewModels;
            // Assigning the list also sets visibility, so a null or empty list hides the pellet
            // view.
            set
            {
                SetProperty(ref _pelletSizeItemViewModels, value);
                IsPelletViewShown = value != null && value.Any();
            }
        }

        private List<PackageTypeItemViewModel> _packageTypeItemViewModels;
        public List<PackageTypeItemViewModel> PackageTypeItemViewModels
        {
            get => _packageTypeItemViewModels;
            set
            {
                SetProperty(ref _packageTypeItemViewModels, value);
                IsPackageViewShown = value != null && value.Any();
            }
        }

        private bool _isPelletViewShown;
        public bool IsPelletViewShown
        {
            get => _isPelletViewShown;
            set => SetProperty(ref _isPelletViewShown, value);
        }

        private bool _isPackageViewShown;
        public bool IsPackageViewShown
        {
            get => _isPackageViewShown;
            set => SetProperty(ref _isPackageViewShown, value);
        }

        private bool _isPellet;
        public bool IsPellet
        {
            get => _isPellet;
            set => SetProperty(ref _isPellet, value);
        }

        private bool _isPelletSelected;
        public bool IsPelletSelected
        {
            get => _isPelletSelected;
            set => SetProperty(ref _isPelletSelected, value);
        }

        private bool _isBagSelected;
        public bool IsBagSelected
        {
            get => _isBagSelected;
            set => SetProperty(ref _isBagSelected, value);
        }

        protected override void UnRegisterEvent()
        {
        }

        public override void Prepare(OrderPopupModel orderPopupModel)
        {
            base.Prepare(orderPopupModel);
            _productCodes = orderPopupModel.ProductCodeDtos;
            // Keeps one code per positive Millimeter, ascending. Example: sizes 4, 4, 6, null give
            // two pellet items, 4 and 6, each built from the first code with that size. Codes with
            // a null, zero or negative size are dropped.
            var distincts = orderPopupModel
                .ProductCodeDtos
                .Where(k => k.Millimeter.HasValue && k.Millimeter.Value > 0)
                .GroupBy(k => k.Millimeter)
                .Select(k => k.First())
                .OrderBy(k => k.Millimeter)
                .ToList();

            if (distincts.Any())
            {
                PelletSizeItemViewModels = distincts.Select(k => new PelletSizeItemViewModel(new OrderedProduct { ProductCode = k }, OnPelletItemSelected)).ToList();
            }
            else
            {
                // The direct path lists every code, sorted by Weight.
                PackageTypeItemViewModels = orderPopupModel.ProductCodeDtos.OrderBy(k => k.Weight).Select(k => new PackageTypeItemViewModel(new OrderedProduct { ProductCode = k }, OnPackageItemSelected)).ToList();
            }
        }

        /// <summary>
        /// The pellet's placeholder product becomes SelectedProduct and the preview is hidden until
        /// a package is picked. The package list is replaced with the codes of that same size,
        /// sorted by Weight.
        /// </summary>
        private void OnPelletItemSelected(OrderedProduct orderedProduct)
        {
            SelectedProduct = orderedProduct;
            IsProductPreviewShown = false;

            var selected = _productCodes.Where(k => k.Millimeter.HasValue && k.Millimeter.Value == orderedProduct.ProductCode.Millimeter.Value).OrderBy(k => k.Weight);
            PackageTypeItemViewModels = selected.Select(k => new PackageTypeItemViewModel(new OrderedProduct { ProductCode = k }, OnPackageItemSelected)).ToList();
        }

        private void OnPackageItemSelected(OrderedProduct orderedProduct)
        {
            InitProductCodeContent(orderedProduct);
        }

        /// <summary>
        /// The pellet check comes first, so the package message appears only after a pellet is
        /// chosen or when no pellet list exists. A chosen pellet always yields a package list that
        /// is not empty, so a package is still required.
        /// </summary>
        protected override void OnOkClickHandler()
        {
            if (PelletSizeItemViewModels != null && PelletSizeItemViewModels.Any() && PelletSizeItemViewModels.FirstOrDefault(p => p.IsSelected) == null)
            {
                ChildMasterViewModel.ShowMessage(Strings["PelletRequired"]);
                return;
            }
            else if (PackageTypeItemViewModels != null && PackageTypeItemViewModels.Any() && PackageTypeItemViewModels.FirstOrDefault(p => p.IsSelected) == null)
            {
                ChildMasterViewModel.ShowMessage(Strings["BagRequired"]);
                return;
            }

            base.OnOkClickHandler();
        }
    }
}
