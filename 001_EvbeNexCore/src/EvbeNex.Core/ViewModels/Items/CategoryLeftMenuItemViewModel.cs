/*
 * Turns a category into a left-menu entry with a display name and icon, and on tap opens the
 * product list filtered to that category. The display name is the upper-cased category name in
 * Vietnamese; in any other language, names containing certain upper-case substrings are mapped to
 * fixed English group labels. The category's Id is kept in BrandId and is used as the category id
 * of the filter.
 */
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Messages;
using EvbeNex.Core.ViewModels.Products;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using System;

namespace EvbeNex.Core.ViewModels.Items
{
    public class CategoryLeftMenuItemViewModel : BaseItemViewModel
    {
        private string _categoryName;
        private string _categoryIcon;
        private Guid _brandId;
        private Brand _brand;
        public string CategoryName
        {
            get => _categoryName;
            set => SetProperty(ref _categoryName, value);
        }
        public string CategoryIcon
        {
            get => _categoryIcon;
            set
            {
                _categoryIcon = value;
                RaisePropertyChanged(() => CategoryIcon);
            }
        }

        public Guid BrandId
        {
            get => _brandId;
            set => SetProperty(ref _brandId, value);
        }

        protected override async void OnItemClick()
        {
            // BrandId holds the category id, so it goes into CategoryId while BrandId is left as
            // Guid.Empty; the display name travels as BrandName.
            var filter = new FilterData
            {
                Name = null,
                BrandId = Guid.Empty,
                CategoryId = BrandId,
                SubCategoryId = Guid.Empty,
                LowerSubCategoryId = Guid.Empty,
                OnlyFavourited = false,
                WasReseted = false,
                BrandName = CategoryName
            };
            // Clears any selected brand and records the selected category by Id only, so any other
            // Category fields are left at their defaults.
            DataModel.BrandSelected = null;
            DataModel.CategorySelected = new Category()
            {
                Id = BrandId
            };
            // The filter message is published only after this navigation await returns; the
            // product list is opened with a Brand that carries only the display name.
            await NavigationService.Navigate<ProductListViewModel, Brand>(new Brand { Name = CategoryName });
            var filterMessage = new FilterMessage(this, filter);
            Messenger.Publish(filterMessage);
        }

        public CategoryLeftMenuItemViewModel(Category category)
        {
            // Choosing the label depends on the language at construction time, so a later language
            // change does not rename an entry that already exists.
            if(DataModel.Language == LanguageType.Vietnamese)
            {
                CategoryName = category.Name.ToUpper();
            }
            else
            {
                // Checks run in order and the first match wins, so a name that matches more than
                // one group takes the earliest label; names that match no group fall back to the
                // upper-cased name.
                if (category.Name.ToUpper().Contains("GÀ") || category.Name.ToUpper().Contains("VỊT") || category.Name.ToUpper().Contains("CÚT"))
                {
                    CategoryName = "POULTRY";
                }
                else if (category.Name.ToUpper().Contains("BÒ") || category.Name.ToUpper().Contains("DÊ"))
                {
                    CategoryName = "CATTLE";
                }
                else if (category.Name.ToUpper().Contains("HEO"))
                {
                    CategoryName = "PIGS";
                }
                else if (category.Name.ToUpper().Contains("CÁ"))
                {
                    CategoryName = "FISH";
                }
                else if (category.Name.ToUpper().Contains("TÔM"))
                {
                    CategoryName = "SHRIMP";
                }
                else
                {
                    CategoryName = category.Name.ToUpper();
                }
            }
            CategoryIcon = category.Icon;
            BrandId = category.Id;
        }
    }
}
