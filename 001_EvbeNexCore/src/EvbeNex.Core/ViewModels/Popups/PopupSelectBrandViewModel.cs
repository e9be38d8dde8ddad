/*
 * Lists the user's brands from DataModel.MyBrands as a single-choice popup and returns the chosen
 * Brand on OK. A brand row starts selected when its Id matches the brand passed in. A null brand
 * leaves every row unselected.
 */
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupSelectBrandViewModel : PopupViewModel<Brand, Brand>
    {
        private List<BrandItemViewModel> _brandItemViewModel;
        private Brand _selectedBrand;

        public string PopupTitle => Strings["Brand"].ToUpper();

        public List<BrandItemViewModel> BrandItemViewModels
        {
            get => _brandItemViewModel;
            set => SetProperty(ref _brandItemViewModel, value);
        }

        public override void Prepare(Brand brand)
        {
            _selectedBrand = brand;
            // Matching is done by Id rather than by reference, so a different Brand instance with
            // the same Id is still preselected.
            BrandItemViewModels = DataModel.MyBrands
                .Select(k => new BrandItemViewModel
                    (k, _selectedBrand != null && k.Id == _selectedBrand.Id)).ToList();
        }

        protected override void UnRegisterEvent()
        {
        }

        protected override void OnOkClickHandler()
        {
            // The first selected row is returned, or null when none is selected or the list is
            // unset.
            var newSelectedItem = BrandItemViewModels?.FirstOrDefault(m => m.IsSelected);
            SetResult(newSelectedItem?.Brand);
            base.OnOkClickHandler();
        }
    }
}
