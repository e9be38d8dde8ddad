/*
 * Backs the product screen: it loads brands with their first page of products and the favorites
 * into a grouped list, searches products by keyword with paging, suggests matching titles and
 * applies advanced filters. The constructor subscribes to favorite changes and to the data model's
 * filter event, then starts GetData. GetData fills the shared DataModel caches only where they are
 * empty and then starts a background fetch of categories, titles and most-searched terms. A
 * keyword search resets CurrentPage and stores the keyword so LoadMoreResults can append later
 * pages. The filter message subscription is made when the filter screen opens, and the filtered
 * results arrive later through DataAdvanceSearchFilterReceived.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Linq;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using EvbeNex.Core.Messages;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Enums;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Products
{
    public class ProductsMainViewModel : SearchViewModel
    {

        /// <summary>
        /// Holding this token keeps the MvvmCross messenger subscription for favorite changes alive
        /// for as long as the view model lives.
        /// </summary>
        MvxSubscriptionToken _changeFavoriteMessageToken;
        List<ProductItemViewModel> _searchResultViewModels;
        readonly IProductService _productService;
        string _keyword;
        /// <summary>
        /// Index of the next search page to request. FindItems sets it to 0, and each non-empty
        /// page adds one: after a first search that finds products it is 1, so FindNextItems asks
        /// for page 1.
        /// </summary>
        protected int CurrentPage;
        private bool _isRefreshing;
        /// <summary>
        /// Replaced on every ShowAdvanceSearch and dropped again when filter results arrive, so at
        /// most one AdvanceFilterMessage handler is registered.
        /// </summary>
        MvxSubscriptionToken _advanceFilterMessageToken;
        public ProductsMainViewModel(IProductService productService, IAccountService accountService) : base(accountService)
        {
            _productService = productService;

            // Both subscriptions are made before GetData starts, so events raised while loading
            // are not missed.
            DataModel.DataAdvanceSearchFilterReceived += DataModel_DataReceived;
            _changeFavoriteMessageToken = Messenger.Subscribe<ChangeProductFavoriteMessage>(OnChangeFavoriteMessage);

            // GetData is async void, so the constructor returns before any data is loaded.
            GetData();

            RefreshCommand = new MvxCommand(OnRefreshCommand);
            ClearShowModelActions();

        }
        public ICommand RefreshCommand { get; private set; }
        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set
            {
                _isRefreshing = value;
                RaisePropertyChanged(() => IsRefreshing);
            }
        }

        /// <summary>
        /// A single-slot semaphore, so a second pull-to-refresh waits for the running one to finish
        /// instead of building the list twice at once.
        /// </summary>
        private readonly SemaphoreSlim _lock = new SemaphoreSlim(1);

        /// <summary>
        /// Unlike GetData, this always fetches favorites again and reloads the first page of every
        /// brand, ignoring what is already cached.
        /// </summary>
        async void OnRefreshCommand()
        {
            await _lock.WaitAsync();
            try
            {
                IsRefreshing = true;
                // A new collection replaces the bound one, so the view drops the old groups at
                // once.
                ProductMainItemViewModels = new ObservableCollection<ProductMainItemViewModel>();
                DataModel.FavoriteProducts = await _productService.GetAllFavorites();
                if (DataModel.FavoriteProducts != null && DataModel.FavoriteProducts.Count > 0)
                    ProductMainItemViewModels.Add(new ProductMainItemViewModel(_productService));

                if (DataModel.Brands != null)
                {
                    foreach (var brand in DataModel.Brands)
                    {
                        if (brand == null)
                            continue;
                        brand.Products = await _productService.GetProducstByRange(brand.Id, 0, ConstVariables.NumberOfProductItemsPerLoad);
                        if (brand.Products?.Count > 0)
                        {
                            // The bound collection is changed on the main thread because this
                            // method resumes after awaits and may not be on it.
                            await AsyncDispatcher.ExecuteOnMainThreadAsync(() => ProductMainItemViewModels.Add(new ProductMainItemViewModel(_productService, brand)));
                        }
                    }
                }
            }
            finally
            {
                // Runs even if a service call throws, so the semaphore is always released and the
                // indicator cleared.
                _lock.Release();
                IsRefreshing = false;
            }
        }

        public override void OnActive()
        {
            base.OnActive();
            IsShowAdvanceSearch = true;
            // MostSearchedProducts may still be null if the background filter load has not
            // finished; the list then becomes null.
            MostSearchedViewModels = DataModel.MostSearchedProducts?.Select(k => new SearchHistoryItemViewModel(k))?.ToList();            
            SearchHistoryViewModels = AppDataLoader.AppData.RecentProductSearches.Select(k => new SearchHistoryItemViewModel(k)).ToList();
            // With no recent searches, placeholder items are shown instead of an empty list.
            if (SearchHistoryViewModels == null || SearchHistoryViewModels.Count == 0)
                SearchHistoryViewModels = SearchHistoryNoDataViewModels;
            MasterViewModel.Instance.SearchHint = Strings["SearchProductHint"];
        }

        protected override void ShowAdvanceSearch()
        {
            base.ShowAdvanceSearch();
            // Opens the filter screen with an empty string parameter; the chosen filter returns as
            // an AdvanceFilterMessage.
            NavigationService.Navigate<ProductFilterViewModel, string>("");
            // Dropping the previous subscription keeps repeated visits from handling one filter
            // message several times.
            if (_advanceFilterMessageToken != null)
                Messenger.Unsubscribe<AdvanceFilterMessage>(_advanceFilterMessageToken);
            _advanceFilterMessageToken = Messenger.Subscribe<AdvanceFilterMessage>(OnAdvanceFilterMessageReceived);
        }

        protected override async Task FindItems(string keyword)
        {
            // Search messages are shared across sections, so this only runs while the Product menu
            // item is the active one.
            if (MasterViewModel.Instance.MenuItemViewModels.FirstOrDefault(k => k.IsActive).MenuType != MenuType.Product)
                return;
            CurrentPage = 0;
            var products = await _productService.Search(keyword, CurrentPage);
            // The keyword joins the most-searched list only while it has fewer than four entries
            // and does not already hold it. With three entries, a new keyword makes four, and
            // later keywords are not added.
            if (DataModel.MostSearchedProducts != null && DataModel.MostSearchedProducts.Count < 4 && !DataModel.MostSearchedProducts.Contains(keyword))
            {
                DataModel.MostSearchedProducts.Add(keyword);
                MostSearchedViewModels = DataModel.MostSearchedProducts?.Select(k => new SearchHistoryItemViewModel(k))?.ToList();
            }            
            AppDataLoader.UpdateHistorySearch(keyword, SearchType.Product);
            SearchHistoryViewModels = AppDataLoader.AppData.RecentProductSearches.Select(k => new SearchHistoryItemViewModel(k)).ToList();
            if (SearchHistoryViewModels == null || SearchHistoryViewModels.Count == 0)
                SearchHistoryViewModels = SearchHistoryNoDataViewModels;
            // A non-empty page advances CurrentPage. Otherwise results are set to null, and the
            // setter still marks results as shown.
            if (products != null && products.Any())
            {
                SearchResultViewModels = products.Select(k => new ProductItemViewModel(_productService, k)).ToList();
                CurrentPage++;
            } else
            {
                SearchResultViewModels = null;
            }
        }

        protected async Task FindNextItems(string keyword)
        {
            var products = await _productService.Search(keyword, CurrentPage);
            if (products != null && products.Any())
            {
                // A new list made from the old results plus this page is assigned, so the setter
                // raises a change. Page 1's items follow page 0's.
                SearchResultViewModels = new List<ProductItemViewModel>(SearchResultViewModels.Concat(products.Select(k => new ProductItemViewModel(_productService, k)).ToList()));
                CurrentPage++;
            }
        }

        protected override void GetSuggestions(string keyword)
        {
            // Matching ignores case and Vietnamese tone marks by converting both sides before a
            // substring test. Suggestions are null until the titles have been loaded.
            var suggestions = DataModel.AllProductsTitles?.Where(k => k.ToLower().ToVietnameseNoTones().Contains(keyword.ToLower().ToVietnameseNoTones())).ToList();
            IsSearchSuggestionShown = suggestions?.Any() == true;
            // Showing suggestions hides the result list; with no suggestions the results stay as
            // they were.
            if (IsSearchSuggestionShown) IsSearchResultsShown = false;
            SearchSuggestionsViewModels = suggestions?.Select(k => new SearchHistoryItemViewModel(k)).ToList();
        }

        private async void GetData()
        {

            // The indicator stays up until every brand, favorites and the filter load have been
            // started.
            MasterViewModel.Instance.ShowIndicator();

            ProductMainItemViewModels = new ObservableCollection<ProductMainItemViewModel>();
            // Brands are cached in DataModel, so they are fetched and reordered only when none are
            // present yet.
            if (DataModel.Brands == null || DataModel.Brands.Count == 0)
            {
                DataModel.Brands = await _productService.GetAllBrand();
                if (DataModel.Brands != null)
                    RearrangeBrand();
            }

            if (DataModel.Brands != null && DataModel.Brands.Any())
            {
                foreach (var brand in DataModel.Brands)
                {
                    if (brand != null)
                    {
                        // A brand's products are fetched only if it has none cached, so returning
                        // to the screen reuses earlier pages.
                        if (brand.Products == null || brand.Products.Count == 0)
                        {
                            brand.Products = await _productService.GetProducstByRange(brand.Id, 0, ConstVariables.NumberOfProductItemsPerLoad);
                        }
                        if (brand?.Products?.Count > 0)
                        {
                            await AsyncDispatcher.ExecuteOnMainThreadAsync(() => ProductMainItemViewModels.Add(new ProductMainItemViewModel(_productService, brand)));
                        }
                    }
                }
            }

            if (DataModel.FavoriteProducts == null)
                DataModel.FavoriteProducts = await _productService.GetAllFavorites();
            if (DataModel.FavoriteProducts?.Count > 0)
                await AsyncDispatcher.ExecuteOnMainThreadAsync(() => ProductMainItemViewModels.Insert(0, new ProductMainItemViewModel(_productService)));

            // Not awaited; categories, titles and most-searched terms load in the background after
            // the list is shown.
            GetDataForFilter();

            SendIndicatorMessage(false);
            MasterViewModel.Instance.HideIndicator();
        }

        private void GetDataForFilter()
        {
            // The async lambda runs on the thread pool without being awaited. An exception stops
            // the remaining fetches, but each cache is guarded by a null check, so the ones still
            // null are fetched again on the next call.
            Task.Factory.StartNew(async () =>
            {
                try
                {
                    if (DataModel.Categories == null)
                        DataModel.Categories = await _productService.GetAllCategories();

                    if (DataModel.SubCategorys == null)
                        DataModel.SubCategorys = await _productService.GetAllSubCategories();

                    if (DataModel.LowerSubCategorys == null)
                        DataModel.LowerSubCategorys = await _productService.GetAllLowerSubCategories();

                    if (DataModel.AllProductsTitles == null)
                        DataModel.AllProductsTitles = await _productService.GetAllProductTitles();

                    if (DataModel.MostSearchedProducts == null)
                        DataModel.MostSearchedProducts = await _productService.GetMostSearched();
                    MostSearchedViewModels = DataModel.MostSearchedProducts?.Select(k => new SearchHistoryItemViewModel(k))?.ToList();
                }
                catch (Exception)
                {
                }
            });
        }
        private void RearrangeBrand()
        {
            // Keeps only three brands, in a fixed order, matched by lower-cased name; all other
            // brands are left out. A slot stays null if its name is absent, and the loops above
            // skip null brands. If two brands share a name, the later one wins.
            var brands = new Brand[3];
            foreach (var item in DataModel.Brands)
            {
                if (item?.Name == null)
                    continue;
                if (item.Name.ToLower() == "evbenex")
                    brands[0] = item;
                if (item.Name.ToLower() == "windmill")
                    brands[1] = item;
                if (item.Name.ToLower() == "koudijs")
                    brands[2] = item;
            }
            DataModel.Brands = brands;
        }

        ObservableCollection<ProductMainItemViewModel> _productMainItemViewModels;
        public ObservableCollection<ProductMainItemViewModel> ProductMainItemViewModels
        {
            get => _productMainItemViewModels;
            set
            {
                _productMainItemViewModels = value;
                RaisePropertyChanged(() => ProductMainItemViewModels);
            }
        }
        protected override void ShowMainView(MenuItemClickMessage obj)
        {
            base.ShowMainView(obj);
            IsSearchHelperShown = false;
            IsSearchResultsShown = false;
        }

        protected override void SearchItems(TriggerSearchMessage message)
        {
            // Runs on a background task. The keyword is stored only after FindItems finishes, so
            // LoadMoreResults pages through the last completed search.
            Task.Run(async () =>
            {

                MasterViewModel.Instance.IsIndicatorShown = true;
                await FindItems(message.Keyword);
                MasterViewModel.Instance.IsIndicatorShown = false;
                IsSearchHelperShown = true;
                IsSearchResultsShown = true;
                _keyword = message.Keyword;

            });
        }

        protected override void LoadMoreResults()
        {
            // Pages from the keyword stored by the last SearchItems. Before any search it is null.
            Task.Run(async () =>
            {
                await FindNextItems(_keyword);
            });
        }

        public FilterData FilterData { get; set; }
        bool _isFilterFavorite;
        public bool IsFilterFavorite
        {
            get => _isFilterFavorite;
            set
            {
                _isFilterFavorite = value;
                RaisePropertyChanged(() => IsFilterFavorite);
            }
        }
        string _productNameText;
        public string ProductNameText
        {
            get => _productNameText;
            set
            {
                _productNameText = value;
                RaisePropertyChanged(() => ProductNameText);
            }
        }
        List<FilterItemProductViewModel> _filterItemViewModels;
        public List<FilterItemProductViewModel> FilterItemViewModels
        {
            get => _filterItemViewModels;
            set
            {
                _filterItemViewModels = value;
                RaisePropertyChanged(() => FilterItemViewModels);
            }
        }
        string _brandName;
        public string BrandName
        {
            get
            {
                // Shown upper-cased. With no brand chosen, it falls back to the localized
                // "Filtering" text.
                if (_brandName != null)
                    return _brandName.ToUpper();
                return Strings["Filtering"].ToUpper();
            }
            set
            {
                _brandName = value;
                RaisePropertyChanged(() => BrandName);
            }
        }
        public string OldBrandName;
        protected IProductService productService { get; set; }

        /// <summary>
        /// Raised by DataModel after a filter request. The filter message subscription is dropped
        /// here and made again the next time the filter screen opens. Only the FilterProduct
        /// command changes the results.
        /// </summary>
        private void DataModel_DataReceived(WsCommand command, ApiStatus code)
        {
            if (_advanceFilterMessageToken != null)
                Messenger.Unsubscribe<AdvanceFilterMessage>(_advanceFilterMessageToken);
            IsSearchHelperShown = true;
            if (command == WsCommand.FilterProduct)
            {
                var products = DataModel.FilteredProducts;
                var keyword = "";
                if (products != null && products.Any())
                {
                    if (DataModel.MostSearchedProducts.Count < 4 && !DataModel.MostSearchedProducts.Contains(keyword))
                    {
                        DataModel.MostSearchedProducts.Add(keyword);
                        MostSearchedViewModels = DataModel.MostSearchedProducts?.Select(k => new SearchHistoryItemViewModel(k))?.ToList();
                    }
                    AppDataLoader.UpdateHistorySearch(keyword, SearchType.Product);
                    SearchHistoryViewModels = AppDataLoader.AppData.RecentProductSearches.Select(k => new SearchHistoryItemViewModel(k)).ToList();
                    if (SearchHistoryViewModels == null || SearchHistoryViewModels.Count == 0)
                        SearchHistoryViewModels = SearchHistoryNoDataViewModels;
                    // Results come from DataModel.FilteredProducts, which the service fills before
                    // raising the event, not from the request call.
                    SearchResultViewModels = products.Select(k => new ProductItemViewModel(_productService, k)).ToList();
                }
                else
                {
                    // An empty list rather than null, so the screen shows results with no items.
                    SearchResultViewModels = new List<ProductItemViewModel>();
                    IsSearchResultsShown = true;
                }
            }
        }

        protected override void OnBackMessage(BackMessage message)
        {
            base.OnBackMessage(message);
            // Going back from the product section while results are shown reveals the search
            // helper again.
            if (message.MenuType == MenuType.Product && IsSearchResultsShown)
            {
                IsSearchHelperShown = true;
            }
        }

        /// <summary>
        /// Copies the filter into the bound properties and DataModel, sets the title to the brand
        /// name and clears the search text, then asks the service to filter. The results arrive
        /// through DataAdvanceSearchFilterReceived, not from this await.
        /// </summary>
        private async void OnAdvanceFilterMessageReceived(AdvanceFilterMessage message)
        {
            if (message.FilterData == null) return;
            FilterData = message.FilterData;
            IsFilterFavorite = FilterData.OnlyFavourited;
            ProductNameText = FilterData.Name;
            DataModel.FilterData = FilterData;
            BrandName = message.FilterData.BrandName;
            MasterViewModel.Instance.UpdateTitle(BrandName, false);
            MasterViewModel.Instance.SearchKey = null;
            await _productService.GetProductAdvanceFilter(FilterData);
        }

        /// <summary>
        /// Any assignment, including null, marks the results as shown.
        /// </summary>
        public List<ProductItemViewModel> SearchResultViewModels
        {
            get => _searchResultViewModels;
            set
            {
                SetProperty(ref _searchResultViewModels, value);
                IsSearchResultsShown = true;
            }
        }


        /// <summary>
        /// Rebuilds the groups from cached brands and favorites without network calls. The brand
        /// adds are dispatched without being awaited, so they may land after this method returns.
        /// </summary>
        void OnChangeFavoriteMessage(ChangeProductFavoriteMessage changeFavoriteMessage)
        {
            ProductMainItemViewModels = new ObservableCollection<ProductMainItemViewModel>();
            if (DataModel.FavoriteProducts != null && DataModel.FavoriteProducts.Count > 0)
                ProductMainItemViewModels.Add(new ProductMainItemViewModel(_productService));

            if (DataModel.Brands != null)
            {
                foreach (var brand in DataModel.Brands)
                {
                    if (brand?.Products?.Count > 0)
                        AsyncDispatcher.ExecuteOnMainThreadAsync(() => ProductMainItemViewModels.Add(new ProductMainItemViewModel(_productService, brand)));
                }
            }


        }
    }
}
