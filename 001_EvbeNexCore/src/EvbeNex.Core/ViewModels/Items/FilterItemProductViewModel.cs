/*
 * Builds one row of the product filter panel, one row for each filter level: brand, category,
 * subcategory or lower subcategory. On creation the row reads the shared filter state in DataModel
 * to find the currently chosen id for its level. It then looks up that id's display name in the
 * matching list. On tap it tells the owner which level was chosen and then sends a filter-option
 * popup message titled for that level.
 */
using System;
using System.Linq;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Enums;
using EvbeNex.Core.ViewModels.Popups;
using MvvmCross.ViewModels;

namespace EvbeNex.Core.ViewModels.Items
{
    public class FilterItemProductViewModel : FilterItemViewModel
    {
        /// <summary>
        /// The owner's callback. It is invoked unconditionally on click, so it must not be null.
        /// </summary>
        private Action<ProductFilterType> _filterSelected;
        public ProductFilterType FilterItemType { get; private set; }

        public FilterItemProductViewModel(Action<ProductFilterType> filterSelected, ProductFilterType filterItemType)
        {
            _filterSelected = filterSelected;
            FilterItemType = filterItemType;
            // Starts from "no selection". If nothing below changes it, FilterValue keeps the base
            // default of the localized "All".
            FilterId = Guid.Empty;
            switch (filterItemType)
            {
                case ProductFilterType.Brand:
                    FilterTitle = Strings["Brand"];
                    // FilterData may be null before any filter has been applied, leaving the id
                    // empty.
                    if (DataModel.FilterData != null)
                    {
                        FilterId = DataModel.FilterData.BrandId;
                    }
                    // The name lookup runs only for a real id and a loaded list. For example,
                    // BrandId X with Brands holding {X, "Brand A"} shows "Brand A"; an empty id
                    // shows "All".
                    if (FilterId != Guid.Empty && DataModel.Brands != null)
                    {
                        FilterValue = DataModel.Brands.FirstOrDefault(c => c.Id == FilterId).Name;
                    }
                    break;
                case ProductFilterType.Category:
                    FilterTitle = Strings["AnimalType"];
                    if (DataModel.FilterData != null)
                    {
                        FilterId = DataModel.FilterData.CategoryId;
                    }

                    if (FilterId != Guid.Empty && DataModel.Categories != null)
                    {
                        FilterValue = DataModel.Categories.FirstOrDefault(c => c.Id == FilterId).Name;
                    }
                    break;
                case ProductFilterType.SubCategory:
                    FilterTitle = Strings["AnimalSubType1"];
                    if (DataModel.FilterData != null)
                    {
                        FilterId = DataModel.FilterData.SubCategoryId;
                    }
                    if (FilterId != Guid.Empty && DataModel.SubCategorys != null)
                    {
                        FilterValue = DataModel.SubCategorys.FirstOrDefault(c => c.Id == FilterId).Name;
                    }
                    break;
                case ProductFilterType.LowerSubCategory:
                    FilterTitle = Strings["AnimalSubType2"];
                    if (DataModel.FilterData != null)
                    {
                        FilterId = DataModel.FilterData.LowerSubCategoryId;
                    }
                    if (FilterId != Guid.Empty && DataModel.LowerSubCategorys != null)
                    {
                        FilterValue = DataModel.LowerSubCategorys.FirstOrDefault(c => c.Id == FilterId).Name;
                    }
                    break;
            }
        }

        /// <summary>
        /// Notifies the owner first, so the owner knows which level the popup is for before the
        /// popup message goes out.
        /// </summary>
        protected override void OnItemClick()
        {
            _filterSelected.Invoke(FilterItemType);
            // A type not listed below leaves the popup title empty.
            var popupTitle = "";
            switch (FilterItemType)
            {
                case ProductFilterType.Brand:
                    popupTitle = Strings["ChooseBrand"];
                    break;
                case ProductFilterType.Category:
                    popupTitle = Strings["ChooseAnimalType"];
                    break;
                case ProductFilterType.SubCategory:
                    popupTitle = Strings["ChooseAnimalSubType1"];
                    break;
                case ProductFilterType.LowerSubCategory:
                    popupTitle = Strings["ChooseAnimalSubType2"];
                    break;
            }

            SendPopupMessage(popupTitle, "", PopupType.FilterOption);
        }
    }
}
