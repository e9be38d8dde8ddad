/*
 * Builds one selectable item per location and returns the selected location when OK is pressed.
 * Prepare loads the locations from the province service only while DataModel.Locations is null, so
 * later opens reuse them. The item whose Id equals the passed location starts selected. Each
 * item's Clicked event unselects the other selected items, and UnRegisterEvent detaches those
 * handlers.
 */
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Popups
{
    /// <summary>
    /// Popup to choose a location (province); returns the chosen one, or null on cancel
    /// </summary>
    public class PopupChooseLocationViewModel : PopupViewModel<Location, Location>
    {
        private readonly IProvinceService _provinceService;
        private List<LocationItemViewModel> _locationItemViewModels;

        public string PopupTitle => Strings["ChooseLocation"].ToUpper();

        public List<LocationItemViewModel> LocationItemViewModels
        {
            get => _locationItemViewModels;
            set => SetProperty(ref _locationItemViewModels, value);
        }

        public PopupChooseLocationViewModel(IProvinceService provinceService)
        {
            _provinceService = provinceService;
        }

        /// <summary>
        /// When the locations are not cached yet, this async void method returns at the await.
        /// LocationItemViewModels is only set once the locations arrive.
        /// </summary>
        public override async void Prepare(Location selectedLocation)
        {
            if (DataModel.Locations == null)
            {
                DataModel.Locations = await _provinceService.GetAll();
            }

            var items = new List<LocationItemViewModel>();
            // A null result from the service gives an empty item list instead of an exception.
            foreach (var location in DataModel.Locations ?? new List<Location>())
            {
                var item = new LocationItemViewModel(location.Name, location, location.Id == selectedLocation?.Id);
                item.Clicked += OnLocationItemClicked;
                items.Add(item);
            }

            LocationItemViewModels = items;
        }

        protected override void OnOkClickHandler()
        {
            // With no selected item, or no list yet, the result is null.
            SetResult(LocationItemViewModels?.FirstOrDefault(x => x.IsSelected)?.Value);
            base.OnOkClickHandler();
        }

        protected override void UnRegisterEvent()
        {
            if (LocationItemViewModels == null) return;

            foreach (var item in LocationItemViewModels)
            {
                item.Clicked -= OnLocationItemClicked;
            }
        }

        private void OnLocationItemClicked(object sender, bool e)
        {
            foreach (var item in LocationItemViewModels.Where(x => x != sender && x.IsSelected))
            {
                item.IsSelected = false;
            }
        }
    }
}
