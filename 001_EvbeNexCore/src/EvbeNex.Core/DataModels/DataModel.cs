/*
 * Holds the app-wide state shared across screens: the signed-in user and token, notification
 * settings and counters, cached catalog, news, guidance and support data, filter choices,
 * navigation flags and the current order. Other code assigns the properties directly and calls the
 * Raise methods to pass results to subscribers of the matching events. The order is created
 * lazily. Every change to the order, to its item-lines collection or to any line's properties is
 * written through IAppDataLoader.UpdateOrder, which is resolved from the MvvmCross IoC container
 * on each save. Lookup methods search the cached collections in a fixed order and return null when
 * nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Messages;
using EvbeNex.Core.Models;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using MvvmCross;

namespace EvbeNex.Core.DataModels
{
    public class DataModel : IDataModel
    {
        /// <summary>
        /// Backing fields for the two counters below, whose setters raise their change event only
        /// when the value actually differs.
        /// </summary>
        private int _proNotificationAmount;
        private int _unreadOrderNotificationAmount;
        private OrderModel _orderModel;
        public UserDto CurrentUser { get; set; }
        public string Token { get; set; }
        public bool WarningNotificationEnabled { get; set; }
        public bool ProductNotificationEnabled { get; set; }
        public bool NewsNotificationEnabled { get; set; }
        public bool IsNewAppVersionAvailable { get; set; }

        public JumpFromToQuestionView JumpFromToQuestionView { get; set; }
        public event EventHandler LanguageUpdated;
        public LanguageType Language { get; set; }

        public void RaiseLanguageUpdated()
        {
            LanguageUpdated?.Invoke(this, null);
        }

        public List<Promotion> Promotions { get; set; }
        public event EventHandler<int> UnreadProNotificationChanged;

        /// <summary>
        /// Assigning the current value is ignored: going from 3 to 3 raises nothing, while going
        /// from 3 to 5 raises UnreadProNotificationChanged with 5. The field is stored first, so
        /// handlers that read the property see the new value.
        /// </summary>
        public int ProNotificationAmount
        {
            get { return _proNotificationAmount; }
            set
            {
                if (_proNotificationAmount != value)
                {
                    _proNotificationAmount = value;
                    UnreadProNotificationChanged?.Invoke(this, value);
                }
            }
        }
        public event EventHandler<int> UnreadOrderNotificationAmountChanged;

        /// <summary>
        /// Same change-only rule as ProNotificationAmount, raising
        /// UnreadOrderNotificationAmountChanged with the new count.
        /// </summary>
        public int UnreadOrderNotificationAmount
        {
            get { return _unreadOrderNotificationAmount; }
            set
            {
                if (_unreadOrderNotificationAmount != value)
                {
                    _unreadOrderNotificationAmount = value;
                    UnreadOrderNotificationAmountChanged?.Invoke(this, value);
                }
            }
        }
        public Brand BrandSelected { get; set; }
        public Category CategorySelected { get; set; }
        public ICollection<Brand> Brands { get; set; }
        public ICollection<Category> Categories { get; set; }
        public ICollection<Category> CategoriesForLeftMenu { get; set; }
        public ICollection<SubCategory> SubCategorys { get; set; }
        public ICollection<LowerSubCategory> LowerSubCategorys { get; set; }
        public ICollection<ProductDto> FilteredProducts { get; set; }
        public ICollection<ProductDto> FavoriteProducts { get; set; }
        public ICollection<NewsTopic> NewsTopics { get; set; }
        public NewsTopic VideoTopic { get; set; }
        public ICollection<SupportRequest> SupportRequests { get; set; }
        public ICollection<GuidanceTopic> GuidanceTopics { get; set; }
        public ICollection<FactoryDto> FactoryDtos { get; set; }
        public NewsTopic WarningTopic { get; set; }
        public FilterData FilterData { get; set; }
        public GuidanceFilter TutorialFilter { get; set; }
        public GuidancesByTag GuidancesByTag { get; set; }
        public ICollection<Guidance> FilterredTutorials { get; set; }
        public ICollection<Guidance> FavouriteTutorials { get; set; }
        public ICollection<Location> Locations { get; set; }
        public Guid SelectedTutorialTopicId { get; set; }
        public ToolResultMessage ToolResultMessage { get; set; }
        public QuestionMessage QuestionMessage { get; set; }
        public AboutInformation AboutInformation { get; set; }
        public ObservableCollection<CustomerInfoDto> MyCustomers { get; set; }
        public ICollection<Brand> MyBrands { get; set; }

        /// <summary>
        /// Never returns null. The first read, and the first read after ClearOrder or
        /// ReplaceOrder(null), builds an empty order with the save handlers already attached.
        /// </summary>
        public OrderModel OrderModel
        {
            get { return _orderModel ?? (_orderModel = CreateNewOrderModel()); }
        }

        /// <summary>
        /// Handlers are detached from the old order while _orderModel still points at it, so the
        /// old instance stops triggering saves; then the new one is wired and saved at once.
        /// Passing null leaves no order, but the final save reads OrderModel, which creates and
        /// stores a fresh empty order.
        /// </summary>
        public void ReplaceOrder(OrderModel completeOrder)
        {
            if (_orderModel != null)
            {
                UnRegisterOrderModelEvents();
                UnRegisterOrderItemLineItemEvents();
            }
            _orderModel = completeOrder;
            if (_orderModel != null)
            {
                RegisterOrderModelEvents();
                RegisterOrderItemLineItemEvents();
            }
            SaveOrderToLocalStorage();
        }

        /// <summary>
        /// Subscribes the same three save handlers that RegisterOrderModelEvents and
        /// RegisterOrderItemLineItemEvents attach, so a lazily created order behaves like one
        /// passed to ReplaceOrder.
        /// </summary>
        private OrderModel CreateNewOrderModel()
        {
            var result = new OrderModel(null, new List<OrderItemLineModel>(), new List<Stock>());
            result.PropertyChanged += OnOrderModelPropertyChanged;
            result.ItemLines.CollectionChanged += OnOrderItemLinesCollectionChanged;
            foreach (var item in result.ItemLines)
            {
                item.PropertyChanged += OnItemPropertyChanged;
            }
            return result;
        }

        public void LoadOrderProductFromAppDataLoader()
        {
            // Takes the order restored by the app data loader as is. Unlike ReplaceOrder, nothing
            // here detaches handlers from a previous order or triggers a save, and a null result
            // leaves the lazy getter to create an order later.
            _orderModel = Mvx.IoCProvider.Resolve<IAppDataLoader>().AppData.OrderModel;
            if (_orderModel != null)
            {
                RegisterOrderModelEvents();
                RegisterOrderItemLineItemEvents();
            }
        }

        /// <summary>
        /// Any property change on a single item line persists the whole order.
        /// </summary>
        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SaveOrderToLocalStorage();
        }

        /// <summary>
        /// Lines may have been added or removed, so handlers are rebuilt from the current list.
        /// Detaching first means existing lines end up with exactly one subscription while new
        /// lines get theirs, since removing an absent handler does nothing.
        /// </summary>
        private void OnOrderItemLinesCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            UnRegisterOrderItemLineItemEvents();
            RegisterOrderItemLineItemEvents();
            SaveOrderToLocalStorage();
        }

        private void OnOrderModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            SaveOrderToLocalStorage();
        }

        /// <summary>
        /// Both register methods and their UnRegister counterparts dereference _orderModel, so
        /// callers check it for null first.
        /// </summary>
        private void RegisterOrderModelEvents()
        {
            _orderModel.PropertyChanged += OnOrderModelPropertyChanged;
            _orderModel.ItemLines.CollectionChanged += OnOrderItemLinesCollectionChanged;
        }

        /// <summary>
        /// Must run before _orderModel is reassigned, because afterwards the old instance can no
        /// longer be reached to remove its handlers.
        /// </summary>
        private void UnRegisterOrderModelEvents()
        {
            _orderModel.PropertyChanged -= OnOrderModelPropertyChanged;
            _orderModel.ItemLines.CollectionChanged -= OnOrderItemLinesCollectionChanged;
        }

        private void RegisterOrderItemLineItemEvents()
        {
            foreach (var item in _orderModel.ItemLines)
            {
                item.PropertyChanged += OnItemPropertyChanged;
            }
        }

        private void UnRegisterOrderItemLineItemEvents()
        {
            foreach (var item in _orderModel.ItemLines)
            {
                item.PropertyChanged -= OnItemPropertyChanged;
            }
        }

        /// <summary>
        /// After the field is nulled, the save goes through the lazy getter, so storage receives a
        /// new empty order rather than null, and later reads return that new order.
        /// </summary>
        public void ClearOrder()
        {
            if (_orderModel != null)
            {
                UnRegisterOrderModelEvents();
                UnRegisterOrderItemLineItemEvents();
            }
            _orderModel = null;
            SaveOrderToLocalStorage();
        }

        /// <summary>
        /// Uses the OrderModel property, not the field, so UpdateOrder is always given an order;
        /// the loader is resolved anew on every call.
        /// </summary>
        void SaveOrderToLocalStorage()
        {
            Mvx.IoCProvider.Resolve<IAppDataLoader>().UpdateOrder(OrderModel);
        }

        /// <summary>
        /// Each event is raised only through its Raise method below; with no subscribers, the
        /// null-conditional call does nothing.
        /// </summary>
        public event DataReceivedDelegate DataReceived;
        public event DataReceivedDelegate DataAdvanceSearchFilterReceived;
        public event EventHandler UnauthorizedAccessed;
        public event LoginReceivedDelegate LoginReceived;
        public event RegisterReceivedDelegate RegisterReceived;
        public event NetworkErrorDelegate NetworkError;
        
        public void UpdateAboutScreenInformation(AboutInformation latestInfo)
        {
            AboutInformation = latestInfo;
        }

        public event ItemFilterSupportChangeDelegate ItemFilterSupportReceived;

        public void RaiseDataReceived(WsCommand wsCommand, ApiStatus statusCode)
        {
            DataReceived?.Invoke(wsCommand, statusCode);
        }

        public void RaiseDataAdvanceSearchFilterReceived(WsCommand wsCommand, ApiStatus statusCode)
        {
            DataAdvanceSearchFilterReceived?.Invoke(wsCommand, statusCode);
        }

        public void RaiseUnauthorizedAccessed()
        {
            UnauthorizedAccessed?.Invoke(this, null);
        }

        public void RaiseNetworkError(NetworkStatus networkStatus)
        {
            NetworkError?.Invoke(networkStatus);
        }

        public void RaiseLoginStatus(AccountStatus loginStatus)
        {
            LoginReceived?.Invoke(loginStatus);
        }

        public void RaiseRegisterStatus(RegisterStatus status)
        {
            RegisterReceived?.Invoke(status);
        }

        /// <summary>
        /// idx is passed to ItemFilterSupportReceived handlers unchanged.
        /// </summary>
        public void RaiseFilterItemSupport(int idx)
        {
            ItemFilterSupportReceived?.Invoke(idx);
        }

        /// <summary>
        /// Resets cached session data to null, the three filter enums to All and
        /// LatestUpdatedAppVersion to an empty string, then clears the order, which also saves a
        /// fresh empty order. Some state is kept, for example Language, Promotions, the
        /// notification flags and counters, the Temp filter values, FilterredTutorials and
        /// GuidancesByTag.
        /// </summary>
        public void ClearAllData()
        {
            CurrentUser = null;
            Token = null;
            BrandSelected = null;
            CategorySelected = null;
            Brands = null;
            Categories = null;
            SubCategorys = null;
            LowerSubCategorys = null;
            FilteredProducts = null;
            FavoriteProducts = null;
            NewsTopics = null;
            SupportRequests = null;
            WarningTopic = null;
            Locations = null;
            CategoriesForLeftMenu = null;
            FilterData = null;
            TutorialFilter = null;
            CurrentFilterItemSupport = null;
            FilterStatus = FilterStatus.All;
            FilterTime = FilterTime.All;
            FilterVote = FilterVote.All;
            FactoryDtos = null;
            PhoneForLogin = null;
            MyCustomers = null;
            GuidanceTopics = null;
            VideoTopic = null;
            FavouriteTutorials = null;
            MyBrands = null;
            LatestUpdatedAppVersion = string.Empty;
            ClearOrder();
        }

        /// <summary>
        /// Requires Brands to be loaded: unlike the lookups below it has no null-conditional, so a
        /// null Brands throws NullReferenceException. An unknown id returns null.
        /// </summary>
        public Brand GetBrandById(Guid Id)
        {
            return Brands.FirstOrDefault(brand => brand.Id == Id);
        }

        public Category GetCategorydById(Guid Id)
        {
            return Categories?.FirstOrDefault(category => category.Id == Id);
        }

        public SubCategory GetSubCategoryById(Guid Id)
        {
            return SubCategorys?.FirstOrDefault(subCategory => subCategory.Id == Id);
        }

        public LowerSubCategory GetLowerSubCategoryById(Guid Id)
        {
            return LowerSubCategorys?.FirstOrDefault(lowerSubCategory => lowerSubCategory.Id == Id);
        }

        /// <summary>
        /// Searches favourites, then each guidance topic's Guidances, then FilterredTutorials, then
        /// GuidancesByTag, and stops at the first hit. A tutorial present in several places is
        /// returned from the earliest one, and null means it is in none of them.
        /// </summary>
        public Guidance GetTutorialById(Guid tutorialId)
        {
            Guidance foundGuidance = null;
            // find in favourites
            foundGuidance = FavouriteTutorials?.FirstOrDefault(p => p.Id == tutorialId);
            // find in Guidances
            if (foundGuidance == null && GuidanceTopics != null)
            {
                foreach (var GuidanceTopic in GuidanceTopics)
                {
                    foundGuidance = GuidanceTopic.Guidances?.FirstOrDefault(p => p.Id == tutorialId);
                    if (foundGuidance != null)
                    {
                        break;
                    }
                }
            }
            // find in filteredGuidance
            if (foundGuidance == null)
            {
                foundGuidance = FilterredTutorials?.FirstOrDefault(p => p.Id == tutorialId);
            }

            if (foundGuidance == null)
            {
                foundGuidance = GuidancesByTag?.Guidances?.FirstOrDefault(p => p.Id == tutorialId);
            }

            return foundGuidance;
        }

        /// <summary>
        /// Checks favourites, then filtered results, then each brand's Products in collection
        /// order, returning the first match or null.
        /// </summary>
        public ProductDto GetProductById(Guid productId)
        {
            var foundProduct = FavoriteProducts?.FirstOrDefault(p => p.Id == productId);
            if (foundProduct != null)
            {
                return foundProduct;
            }
            foundProduct = FilteredProducts?.FirstOrDefault(p => p.Id == productId);
            if (foundProduct != null)
            {
                return foundProduct;
            }
            ProductDto productDto = null;
            if (Brands != null)
            {
                foreach (var brand in Brands)
                {
                    productDto = brand.Products?.FirstOrDefault(p => p.Id == productId);
                    if (productDto != null)
                    {
                        break;
                    }
                }
            }
            return productDto;
        }

        /// <summary>
        /// Returns null when no subcategories are cached, the cached collection itself for
        /// Guid.Empty, and otherwise a new list. For example, with five cached entries, two of them
        /// under category A, passing A yields a two-item list and Guid.Empty yields all five.
        /// </summary>
        public ICollection<SubCategory> SubCategoriesByCategoryId(Guid categoryId)
        {
            if (SubCategorys == null || !SubCategorys.Any()) return null;
            if (categoryId == Guid.Empty) return SubCategorys;

            return SubCategorys.Where(x => x.CategoryId == categoryId).ToList();
        }

        /// <summary>
        /// Same rules as SubCategoriesByCategoryId, filtering on SubCategoryId.
        /// </summary>
        public ICollection<LowerSubCategory> LowerCategoriesBySubCategoryId(Guid subCategoryId)
        {
            if (LowerSubCategorys == null || !LowerSubCategorys.Any()) return null;
            if (subCategoryId == Guid.Empty) return LowerSubCategorys;

            return LowerSubCategorys.Where(x => x.SubCategoryId == subCategoryId).ToList();
        }

        /// <summary>
        /// The warning topic's id depends on Language: English uses the EN constant and every other
        /// language uses the VN one. That id resolves to WarningTopic, which is held apart from
        /// NewsTopics, so that id is never searched in NewsTopics.
        /// </summary>
        public NewsTopic GetNewsTopicById(Guid Id)
        {
            var warningTopicId = DbConstants.WARNING_TOPIC_ID_VN;
            if (Language == LanguageType.English)
            {
                warningTopicId = DbConstants.WARNING_TOPIC_ID_EN;
            }

            if (Id == warningTopicId)
            {
                return WarningTopic;
            }

            return NewsTopics?.FirstOrDefault(topic => topic.Id == Id);
        }

        /// <summary>
        /// Returns null if the topic, its News list or the item is missing.
        /// </summary>
        public News GetNewsById(Guid newsTopicId, Guid newsId)
        {
            var newsTopic = GetNewsTopicById(newsTopicId);
            return newsTopic?.News?.FirstOrDefault(news => news.Id == newsId);
        }

        public SupportRequest GetQuestionById(Guid supportId)
        {
            return SupportRequests?.FirstOrDefault(news => news.Id == supportId);
        }

        /// <summary>
        /// Like GetBrandById, requires GuidanceTopics to be non-null or it throws.
        /// </summary>
        public GuidanceTopic GetGuidanceTopicById(Guid guidanceTopicId)
        {
            return GuidanceTopics.FirstOrDefault(guidance => guidance.Id == guidanceTopicId);
        }

        /// <summary>
        /// Returns a copied page of support requests. With 25 requests, index 20 and count 10, the
        /// check 25 &gt; 20 passes and GetRange(20, Min(10, 5)) yields items 20 to 24. An index of
        /// 25 or more, or no requests, gives an empty list, while a negative index passes the check
        /// and makes GetRange throw ArgumentOutOfRangeException.
        /// </summary>
        public List<SupportRequest> QuestionsFromIndex(int index, int count)
        {
            if (SupportRequests != null && SupportRequests.Count > index)
            {
                return SupportRequests.ToList().GetRange(index, Math.Min(count, SupportRequests.Count - index));
            }
            return new List<SupportRequest>();
        }

        public bool IsScannedQrSuccesful { get; set; }
        public JumpFromScreen FromScreen { get; set; }
        public FilterStatus FilterStatus { get; set; }
        public FilterStatus TempFilterStatus { get; set; }
        public FilterTime FilterTime { get; set; }
        public FilterTime TempFilterTime { get; set; }
        public FilterVote FilterVote { get; set; }
        public FilterVote TempFilterVote { get; set; }
        public List<string> AllNewsTitles { get; set; }
        public List<string> AllProductsTitles { get; set; }
        public List<string> MostSearchedNews { get; set; }
        public List<string> MostSearchedProducts { get; set; }
        public ObservableCollection<FilterItemSupportViewModel> CurrentFilterItemSupport { get; set; }
        public JumpFromToCreateVisit JumpFromToCreateVisit { get; set; }
        public JumpFromToDetailVisit JumpFromToDetailVisit { get; set; }
        public JumpFromUpdateReportVisitView JumpFromUpdateReportVisitView { get; set; }
        public bool JumpFromDetailVisitToOther { get; set; }
        public bool JumpFromReceivedReport { get; set; }
        public string PhoneForLogin { get; set; }
        public ICollection<string> AllTags { get; set; }
        public string LatestUpdatedAppVersion { get; set; }
    }
}
