/*
 * Backs a product filter screen with four rows (brand, category, subcategory, lower subcategory),
 * a product-name text and a favourites-only switch. Tapping a row opens an option popup built from
 * DataModel, and the chosen name and id are written back into that row. OK builds a new FilterData
 * from the rows. Reset rebuilds FilterData from the value given to Prepare and from DataModel's
 * selected brand and category. Both OK and reset then publish FilterData through two messages. A
 * static snapshot of the rows, refreshed by OK or reset, lets Cancel copy the last applied values
 * back over the rows; the applied product name is also static and seeds the text field on the next
 * construction.
 */
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Messages;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Core.ViewModels.Popups;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvbeNex.Core.ViewModels.Products
{
    public class ProductFilterViewModel : ChildDetailViewModel<string>
    {
        /// <summary>
        /// Set from the navigation parameter in Prepare. Reset writes it back into
        /// FilterData.BrandName and compares it with the uppercased "ProductFavorite" string to
        /// choose favourites-only mode.
        /// </summary>
        private string _oldBrandName;
        private bool _isFilterFavorite;
        private string _productNameText;
        private List<FilterItemProductViewModel> _filterItemViewModels;
        private List<FilterOptionItemViewModel> _filterOptionItemViewModels;
        protected bool IsNavigatedFromFavorite;
        /// <summary>
        /// Static, so every instance shares it. It holds the rows as last applied so that Cancel
        /// can restore them; the copies between it and the visible rows go by index.
        /// </summary>
        private static List<FilterItemProductViewModel> _currentFilterItemViewModels;
        /// <summary>
        /// Static product name stored by CloseFilter and copied into ProductNameText on
        /// construction, so the typed name carries over to the next opening of the screen.
        /// </summary>
        public static string _currentProductName;
        /// <summary>
        /// Type of the row whose popup is open, read once the popup returns to pick the row to
        /// update.
        /// </summary>
        ProductFilterType _selectedFilterType;

        #region Getter Setter

        /// <summary>
        /// Localized label shown on rows with no selection and as the first popup option.
        /// </summary>
        private string _allText { get { return Strings["All"]; } }
        public string ProductName { get { return Strings["ProductName"]; } }
        public string FilterFavorite { get { return Strings["FilterFavorite"]; } }
        public string FilterProduct { get { return Strings["FilterProduct"].ToUpper(); } }
        public string FilterReset { get { return Strings["FilterReset"]; } }
        public bool IsFilterFavorite
        {
            get { return _isFilterFavorite; }
            set
            {
                _isFilterFavorite = value;
                RaisePropertyChanged(() => IsFilterFavorite);
            }
        }

        public string ProductNameText
        {
            get { return _productNameText; }
            set
            {
                _productNameText = value;
                RaisePropertyChanged(() => ProductNameText);
            }
        }

        public List<FilterItemProductViewModel> FilterItemViewModels
        {
            get { return _filterItemViewModels; }
            set
            {
                _filterItemViewModels = value;
                RaisePropertyChanged(() => FilterItemViewModels);
            }
        }

        public List<FilterOptionItemViewModel> FilterOptionItemViewModels
        {
            get { return _filterOptionItemViewModels; }
            set
            {
                _filterOptionItemViewModels = value;
                RaisePropertyChanged(() => FilterOptionItemViewModels);
            }
        }

        /// <summary>
        /// Each Selected*Id property returns the FilterId of the row of its type; reset sets rows
        /// without a selection to Guid.Empty.
        /// </summary>
        Guid SelectedBrandId
        {
            get { return FilterItemViewModels.FirstOrDefault(f => f.FilterItemType == ProductFilterType.Brand).FilterId; }
        }
        Guid SelectedCategoryId
        {
            get { return FilterItemViewModels.FirstOrDefault(f => f.FilterItemType == ProductFilterType.Category).FilterId; }
        }
        Guid SelectedSubCategoryId
        {
            get { return FilterItemViewModels.FirstOrDefault(f => f.FilterItemType == ProductFilterType.SubCategory).FilterId; }
        }
        Guid SelectedLowerSubCategoryId
        {
            get { return FilterItemViewModels.FirstOrDefault(f => f.FilterItemType == ProductFilterType.LowerSubCategory).FilterId; }
        }

        public MvxCommand FavoriteCheckboxCommand { get; private set; }

        public MvxCommand ResetFilterCommand { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Rows and commands are built first; then the favourite flag is read from any FilterData
        /// already applied, and the name is taken from the static value.
        /// </summary>
        public ProductFilterViewModel(IProductService productService)
        {
            InitFilterPopup();
            // Starts unchecked when no FilterData exists yet.
            IsFilterFavorite = DataModel.FilterData != null ? DataModel.FilterData.OnlyFavourited : false;
            ProductNameText = _currentProductName;
        }

        private void InitFilterPopup()
        {
            // The visible rows. The order Brand, Category, SubCategory, LowerSubCategory must
            // match the snapshot, because CloseFilter and Filter copy between the two lists by
            // position.
            _filterItemViewModels = new List<FilterItemProductViewModel>() {
                new FilterItemProductViewModel(OnFilterSelected, ProductFilterType.Brand),
                new FilterItemProductViewModel(OnFilterSelected, ProductFilterType.Category),
                new FilterItemProductViewModel(OnFilterSelected, ProductFilterType.SubCategory),
                new FilterItemProductViewModel(OnFilterSelected, ProductFilterType.LowerSubCategory)
            };

            // Built in the same order. Since the field is static, each construction replaces
            // whatever snapshot an earlier instance left.
            _currentFilterItemViewModels = new List<FilterItemProductViewModel>() {
                new FilterItemProductViewModel(OnFilterSelected, ProductFilterType.Brand),
                new FilterItemProductViewModel(OnFilterSelected, ProductFilterType.Category),
                new FilterItemProductViewModel(OnFilterSelected, ProductFilterType.SubCategory),
                new FilterItemProductViewModel(OnFilterSelected, ProductFilterType.LowerSubCategory)
            };

            FavoriteCheckboxCommand = new MvxCommand(OnFavoriteCheckboxCommand);
            ResetFilterCommand = new MvxCommand(OnResetFilterCommand);
        }

        private void CloseFilter()
        {
            // Copies the snapshot row by row into the visible rows, undoing picks made since the
            // last apply; a brand chosen and then cancelled returns to the brand the snapshot
            // holds.
            int index = 0;
            foreach (var currentFilter in _currentFilterItemViewModels)
            {
                FilterItemViewModels[index].FilterValue = currentFilter.FilterValue;
                FilterItemViewModels[index].FilterId = currentFilter.FilterId;
                index++;
            }
            // From here the snapshot and the visible list are the same objects until a
            // construction or reset assigns a new list.
            _currentFilterItemViewModels = _filterItemViewModels;
            _currentProductName = _productNameText;
        }

        private void OnFavoriteCheckboxCommand()
        {
            IsFilterFavorite = !IsFilterFavorite;
        }

        protected void OnResetFilterCommand()
        {
            // ResetFilterData rewrites FilterData and the visible rows first. The snapshot is then
            // replaced so that Filter can copy the reset values into it and publish them, and
            // Close runs only after the messages are sent.
            ResetFilterData();
            _currentFilterItemViewModels = new List<FilterItemProductViewModel>() {
                new FilterItemProductViewModel(OnFilterSelected, ProductFilterType.Brand),
                new FilterItemProductViewModel(OnFilterSelected, ProductFilterType.Category),
                new FilterItemProductViewModel(OnFilterSelected, ProductFilterType.SubCategory),
                new FilterItemProductViewModel(OnFilterSelected, ProductFilterType.LowerSubCategory)
            };
            Filter();
            Close();
        }

        private void ResetFilterData()
        {
            // Created when missing so that the field writes below have a target.
            if (DataModel.FilterData == null)
            {
                DataModel.FilterData = new FilterData();
            }
            // BrandName goes back to the value given to Prepare. The name, subcategory and lower
            // subcategory are always cleared.
            DataModel.FilterData.BrandName = _oldBrandName;
            DataModel.FilterData.Name = null;
            DataModel.FilterData.SubCategoryId = Guid.Empty;
            DataModel.FilterData.LowerSubCategoryId = Guid.Empty;

            ProductNameText = null;
            // When the screen was opened with the uppercased "ProductFavorite" string, reset keeps
            // favourites-only on and clears brand and category. Otherwise it turns favourites-only
            // off, and brand and category fall back to DataModel.BrandSelected and
            // CategorySelected, or to Guid.Empty when those are null.
            if (_oldBrandName == Strings["ProductFavorite"].ToUpper())
            {
                DataModel.FilterData.OnlyFavourited = IsFilterFavorite = true;
                DataModel.FilterData.BrandId = Guid.Empty;
                DataModel.FilterData.CategoryId = Guid.Empty;
            }
            else
            {
                DataModel.FilterData.OnlyFavourited = IsFilterFavorite = false;
                DataModel.FilterData.BrandId = DataModel.BrandSelected != null ? DataModel.BrandSelected.Id : Guid.Empty;
                DataModel.FilterData.CategoryId = DataModel.CategorySelected != null ? DataModel.CategorySelected.Id : Guid.Empty;
            }
            // Brand and category rows with a non-empty id show the name found by that id in
            // DataModel.Brands or Categories. Every other row, including both lower rows, shows
            // "All" with Guid.Empty.
            foreach (var filter in FilterItemViewModels)
            {
                if (filter.FilterItemType == ProductFilterType.Brand && DataModel.FilterData.BrandId != Guid.Empty)
                {
                    filter.FilterValue = DataModel.Brands.FirstOrDefault(c => c.Id == DataModel.FilterData.BrandId).Name;
                    filter.FilterId = DataModel.FilterData.BrandId;

                }
                else if (filter.FilterItemType == ProductFilterType.Category && DataModel.FilterData.CategoryId != Guid.Empty)
                {
                    filter.FilterValue = DataModel.Categories.FirstOrDefault(c => c.Id == DataModel.FilterData.CategoryId).Name;
                    filter.FilterId = DataModel.FilterData.CategoryId;
                }
                else
                {
                    filter.FilterValue = _allText;
                    filter.FilterId = Guid.Empty;
                }
            }
        }

        /// <summary>
        /// Callback given to every row. It builds the option list for the row type, awaits the
        /// popup, and then writes the choice into the row.
        /// </summary>
        private async void OnFilterSelected(ProductFilterType filterType)
        {
            string popupTitle = "";

            _selectedFilterType = filterType;
            // Add All
            FilterOptionItemViewModel all = new FilterOptionItemViewModel(_allText, Guid.Empty, Guid.Empty);
            List<FilterOptionItemViewModel> options;

            switch (filterType)
            {
                case ProductFilterType.Brand:
                    popupTitle = Strings["ChooseBrand"];
                    Guid brandSelectedId = SelectedBrandId;
                    // Each option receives the row's current id as its third argument. A null
                    // Brands collection leaves options null.
                    options = DataModel.Brands?.Select(brand => new FilterOptionItemViewModel(brand.Name, brand.Id, brandSelectedId)).ToList();
                    break;
                case ProductFilterType.Category:
                    popupTitle = Strings["ChooseAnimalType"];
                    Guid categorySelectedId = SelectedCategoryId;
                    options = DataModel.Categories?.Select(categorie => new FilterOptionItemViewModel(categorie.Name, categorie.Id, categorySelectedId)).ToList();
                    break;
                case ProductFilterType.SubCategory:
                    popupTitle = Strings["ChooseAnimalSubType1"];
                    Guid subCategorySelectedId = SelectedSubCategoryId;
                    // Subcategory options depend on the category row's id at the moment the popup
                    // opens, and lower subcategory options on the subcategory row's id, so the
                    // parent rows shape what the child popups list.
                    options = DataModel.SubCategoriesByCategoryId(SelectedCategoryId)?.Select(subCategory => new FilterOptionItemViewModel(subCategory.Name, subCategory.Id, subCategorySelectedId)).ToList();
                    break;
                case ProductFilterType.LowerSubCategory:
                    popupTitle = Strings["ChooseAnimalSubType2"];
                    Guid lowerSubCategorySelectedId = SelectedLowerSubCategoryId;
                    options = DataModel.LowerCategoriesBySubCategoryId(SelectedSubCategoryId)?.Select(lowerSubCategory =>
                     new FilterOptionItemViewModel(lowerSubCategory.Name, lowerSubCategory.Id, lowerSubCategorySelectedId)).ToList();
                    break;
                default:
                    options = null;
                    break;
            }
            // The "All" entry is put first only when a list was built. With a null source, options
            // stays null and the popup receives a null DataSource.
            options?.Insert(0, all);
            FilterOptionItemViewModels = options;

            var param = new PopupToolsOptionParam()
            {
                DataSource = FilterOptionItemViewModels?.ToList(),
                PopupTitle = popupTitle,
            };
            // A null result leaves the row as it was.
            var result = await NavigationService.Navigate<PopupToolsOptionViewModel, PopupToolsOptionParam,
                FilterOptionItemViewModel>(param);
            if (result != null)
            {
                // The row is found through _selectedFilterType, which was written before the
                // await.
                FilterItemViewModels.FirstOrDefault(item => item.FilterItemType == _selectedFilterType).FilterValue = result.Name;
                FilterItemViewModels.FirstOrDefault(item => item.FilterItemType == _selectedFilterType).FilterId = result.Id;
            }
        }

        #endregion

        #region Override Methods

        protected override void UnRegisterEvent()
        {
        }

        protected override void OnCancelClickHandler()
        {
            // Restores the rows from the snapshot before the base cancel handling runs.
            CloseFilter();
            base.OnCancelClickHandler();
        }

        protected override void OnOkClickHandler()
        {
            // Replaces FilterData as a whole with values from the four rows, the product name
            // (empty text becomes null) and the switch. BrandName is set to the uppercased
            // "Filtering" string instead of a brand name.
            DataModel.FilterData = new FilterData()
            {
                Name = !String.IsNullOrEmpty(ProductNameText) ? ProductNameText : null,
                BrandId = SelectedBrandId,
                CategoryId = SelectedCategoryId,
                SubCategoryId = SelectedSubCategoryId,
                LowerSubCategoryId = SelectedLowerSubCategoryId,
                OnlyFavourited = IsFilterFavorite,
                WasReseted = false,
                BrandName = Strings["Filtering"].ToUpper(),
            };
            // Publishes and refreshes the snapshot before the base OK handling runs.
            Filter();
            base.OnOkClickHandler();
        }

        private void Filter()
        {
            // Copies the visible rows into the snapshot by position so that a later Cancel
            // restores these values.
            int index = 0;
            foreach (var currentFilter in FilterItemViewModels)
            {
                _currentFilterItemViewModels[index].FilterValue = currentFilter.FilterValue;
                _currentFilterItemViewModels[index].FilterId = currentFilter.FilterId;
                index++;
            }
            // Both messages carry the same DataModel.FilterData instance.
            var message = new FilterMessage(this, DataModel.FilterData);
            var messageAdvanceFilter = new AdvanceFilterMessage(this, DataModel.FilterData);
            Messenger.Publish(message);
            Messenger.Publish(messageAdvanceFilter);
            // The snapshot has just been written from the rows, so copying it back leaves them
            // unchanged; the call also stores the product name.
            CloseFilter();
        }

        public override void Prepare(string parameter)
        {
            // MvvmCross calls Prepare after construction, so the constructor never sees this
            // value; only reset reads it.
            _oldBrandName = parameter;
        }

        public override void OnActive()
        {
            base.OnActive();

            // Sets the shared title to the uppercased "Filter" string each time the screen becomes
            // active.
            MasterViewModel.Instance.UpdateTitle(Strings["Filter"].ToUpper(), false);
        }

        #endregion
    }
}
