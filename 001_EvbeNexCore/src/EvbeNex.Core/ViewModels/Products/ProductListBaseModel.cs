/*
 * Keeps a product list view model in step with a shared DataModel: the product items, a favourite
 * count and a count of active filters. The constructor subscribes to favourite-change and filter
 * messages, hooks DataModel.DataReceived, and starts a background load of favourites and of any
 * brand or category lookup lists DataModel has not cached yet. A FilterMessage stores its filter
 * here and on DataModel, fills the four filter item view models and calls
 * ProductService.GetProductFilter. A FilterProduct reply raised through DataReceived rebuilds the
 * items and recounts filters. UnRegisterEvent unsubscribes from filter messages, drops the
 * favourite token, unhooks DataReceived and clears the shared filter unless a detail page is being
 * opened.
 */
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Messages;
using EvbeNex.Core.Services;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Models;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

namespace EvbeNex.Core.ViewModels.Products
{
	public class ProductListBaseModel : ChildDetailViewModel<Brand>
	{
		#region Variables

		private MvxSubscriptionToken _changeFavoriteMessageToken;
		private MvxSubscriptionToken _filterMessageToken;

		/// <summary>
		/// Passed as the navigation parameter when the filter page opens; the subclass sets it in
		/// Prepare.
		/// </summary>
		public string OldBrandName;

		private bool _isFilterFavorite;
		private string _productNameText;
		private string _brandName;
		private int _favouriteAmount;
		private ObservableCollection<ProductItemViewModel> _productItemViewModels;
		private int _filterAmount;
		private List<FilterItemProductViewModel> _filterItemViewModels;
		private MvxCommand _filterCommand;
		/// <summary>
		/// Set by GoToDetail, which every product item receives as its callback; while true,
		/// UnRegisterEvent leaves DataModel.FilterData in place.
		/// </summary>
		private bool _isGoingToDetail;

		#endregion

		#region Properties

		protected IProductService ProductService { get; set; }

		public bool IsFilterFavorite
        {
			get => _isFilterFavorite;
			set
            {
				_isFilterFavorite = value;
				RaisePropertyChanged(() => IsFilterFavorite);
            }
        }

		public string ProductNameText
        {
			get => _productNameText;
			set
            {
				_productNameText = value;
				RaisePropertyChanged(() => ProductNameText);
            }
        }

		public string BrandName
        {
			// Falls back to the localized "Filtering" text when no brand name is set; both cases
			// are upper-cased.
			get => _brandName == null ? Strings["Filtering"].ToUpper(): _brandName.ToUpper();
			set
			{
				_brandName = value;
				RaisePropertyChanged(() => BrandName);
			} 
		}

		public int FavouriteAmount
        {
			get => _favouriteAmount;
			set => SetProperty(ref _favouriteAmount, value);
        }

		public ObservableCollection<ProductItemViewModel> ProductItemViewModels
        {
			get => _productItemViewModels;
			set => SetProperty(ref _productItemViewModels, value);
        }

		public int FilterAmount
        {
			get => _filterAmount;
			set => SetProperty(ref _filterAmount, value);
        }

		/// <summary>
		/// Set only by a FilterMessage; a plain auto-property, so bound views get no change
		/// notification.
		/// </summary>
		public FilterData FilterData { get; set; }

		public List<FilterItemProductViewModel> FilterItemViewModels
        {
			get => _filterItemViewModels;
			set
            {
				_filterItemViewModels = value;
				RaisePropertyChanged(() => FilterItemViewModels);
            }
        }

		/// <summary>
		/// The constructor adds exactly one Brand item, so this reads that item's id.
		/// </summary>
		private Guid SelectedBrandId => FilterItemViewModels.FirstOrDefault(f => f.FilterItemType == ProductFilterType.Brand).FilterId;

		public MvxCommand FilterCommand => _filterCommand ?? (_filterCommand = new MvxCommand(OnFilterCommand));
		#endregion

		public ProductListBaseModel(IProductService productService)
        {
			_changeFavoriteMessageToken = Messenger.Subscribe<ChangeProductFavoriteMessage>(OnChangeFavoriteMessage);
			_filterMessageToken = Messenger.Subscribe<FilterMessage>(OnFilterMessageReceived);
			ProductService = productService;

			// Assigned through the field, so no change notification fires during construction; one
			// item per filter level.
			_filterItemViewModels = new List<FilterItemProductViewModel>
			{
				new FilterItemProductViewModel(OnFilterSelected, ProductFilterType.Brand),
				new FilterItemProductViewModel(OnFilterSelected, ProductFilterType.Category),
				new FilterItemProductViewModel(OnFilterSelected, ProductFilterType.SubCategory),
				new FilterItemProductViewModel(OnFilterSelected, ProductFilterType.LowerSubCategory)
			};

			DataModel.DataReceived += DataModel_DataReceived;

			GetData();
		}

		/// <summary>
		/// Only FilterProduct replies are handled, and the status code is ignored; items are
		/// rebuilt wholesale from DataModel.FilteredProducts.
		/// </summary>
		private void DataModel_DataReceived(WsCommand command, ApiStatus code)
        {
			switch(command)
            {
				case WsCommand.FilterProduct:
					ProductItemViewModels = new ObservableCollection<ProductItemViewModel>(DataModel.FilteredProducts.Select(product => new ProductItemViewModel(ProductService, product, GoToDetail)));
					FilterAmount = CountFilterAmount();
					break;
            }
        }

		protected override void UnRegisterEvent()
        {
			_changeFavoriteMessageToken = null;

			Messenger.Unsubscribe<FilterMessage>(_filterMessageToken);
			_filterMessageToken = null;

			DataModel.DataReceived -= DataModel_DataReceived;

			// Leaving for a detail page keeps DataModel.FilterData; any other exit clears it.
			if (!_isGoingToDetail)
            {
				DataModel.FilterData = null;
			}
        }

		/// <summary>
		/// Fire-and-forget: each DataModel cache is fetched only while still null, so lists loaded
		/// earlier are reused. StartNew with an async lambda yields a nested task, so the outer
		/// catch never sees errors from the awaited calls; the inner catch swallows them, and one
		/// failure skips every later fetch.
		/// </summary>
		private void GetData()
        {
			try
			{
				Task.Factory.StartNew(async () =>
				{
					try
					{
						if (this.DataModel.FavoriteProducts == null)
							this.DataModel.FavoriteProducts = await this.ProductService.GetAllFavorites();

						FavouriteAmount = DataModel.FavoriteProducts.Count;

						#region Filter Data Model
						if (this.DataModel.Brands == null)
							this.DataModel.Brands = await this.ProductService.GetAllBrand();

						if (this.DataModel.Categories == null)
							this.DataModel.Categories = await this.ProductService.GetAllCategories();

						if (this.DataModel.SubCategorys == null)
							this.DataModel.SubCategorys = await this.ProductService.GetAllSubCategories();

						if (this.DataModel.LowerSubCategorys == null)
							this.DataModel.LowerSubCategorys = await this.ProductService.GetAllLowerSubCategories();
						#endregion

					}
					catch (Exception)
					{ }
				});
			}
			catch (AggregateException)
			{ }
		}

		/// <summary>
		/// With a filter, counts one per active criterion: non-empty name, each non-empty id and
		/// the favourites-only flag, so name, brand and favourites give 3. Without a filter, it is
		/// 1 if the Brand item has an id, else 0.
		/// </summary>
		protected int CountFilterAmount()
		{
			var filterData = this.DataModel.FilterData;
			if (filterData != null)
			{
				return Convert.ToInt32(!string.IsNullOrEmpty(filterData.Name)) +
					Convert.ToInt32(filterData.BrandId != Guid.Empty) +
					Convert.ToInt32(filterData.CategoryId != Guid.Empty) +
					Convert.ToInt32(filterData.SubCategoryId != Guid.Empty) +
					Convert.ToInt32(filterData.LowerSubCategoryId != Guid.Empty) +
					Convert.ToInt32(IsFilterFavorite);
			}

			return Convert.ToInt32(SelectedBrandId != Guid.Empty);
		}

		private void OnFilterCommand()
        {
			NavigationService.Navigate<ProductFilterViewModel, string>(OldBrandName);
        }

		/// <summary>
		/// The count is read from DataModel.FavoriteProducts, not the message; only the matching
		/// visible item, if any, has its flag updated.
		/// </summary>
		private void OnChangeFavoriteMessage(ChangeProductFavoriteMessage changeFavoriteMessage)
        {
			FavouriteAmount = DataModel.FavoriteProducts.Count;
			var productItemViewModel = ProductItemViewModels?.Where(x => x.Product.Id == changeFavoriteMessage.ItemId).FirstOrDefault();
			if(productItemViewModel != null)
				productItemViewModel.IsFavorite = changeFavoriteMessage.IsFavorite;
        }

		private void OnFilterSelected(ProductFilterType filterType)
        {
        }

		/// <summary>
		/// Null filter data is ignored. The filter is copied to DataModel so CountFilterAmount and
		/// paging see it.
		/// </summary>
		private async void OnFilterMessageReceived(FilterMessage message)
        {
			if (message.FilterData == null)
				return;

			this.FilterData = message.FilterData;
			this.IsFilterFavorite = FilterData.OnlyFavourited;
			this.ProductNameText = FilterData.Name;
			this.DataModel.FilterData = this.FilterData;
			this.BrandName = message.FilterData.BrandName;

			// Each item takes its id from the matching FilterData field; a name is looked up only
			// for a non-empty id, so an empty id keeps the previous FilterValue.
			foreach (var f in this.FilterItemViewModels)
            {
				if (f.FilterItemType == ProductFilterType.Brand)
                {
					f.FilterId = this.FilterData.BrandId;

					if (this.FilterData.BrandId != Guid.Empty)
						f.FilterValue = this.DataModel.GetBrandById(this.FilterData.BrandId)?.Name;
				}
				else if (f.FilterItemType == ProductFilterType.Category)
                {
					f.FilterId = this.FilterData.CategoryId;

					if (this.FilterData.CategoryId != Guid.Empty)
						f.FilterValue = this.DataModel.GetCategorydById(this.FilterData.CategoryId)?.Name;
				}
				else if (f.FilterItemType == ProductFilterType.SubCategory)
                {
					f.FilterId = this.FilterData.SubCategoryId;

					if (this.FilterData.SubCategoryId != Guid.Empty)
						f.FilterValue = this.DataModel.GetSubCategoryById(this.FilterData.SubCategoryId)?.Name;
				}
				else if (f.FilterItemType == ProductFilterType.LowerSubCategory)
                {
					f.FilterId = this.FilterData.LowerSubCategoryId;
					
					if (this.FilterData.LowerSubCategoryId != Guid.Empty)
						f.FilterValue = this.DataModel.GetLowerSubCategoryById(this.FilterData.LowerSubCategoryId)?.Name;
				}
			}

			// The result is not used here; the list is rebuilt only in DataModel_DataReceived.
			await ProductService.GetProductFilter(FilterData);
		}

		protected void GoToDetail()
        {
			_isGoingToDetail = true;
        }

        #region Overridden methods

        public override void OnActive()
        {
            base.OnActive();

			MasterViewModel.Instance.UpdateTitle(Strings["Product"].ToUpper(), false);
			this.FilterAmount = CountFilterAmount();
        }

        public override void Prepare(Brand brand)
        {
            
        }

        #endregion
    }
}
