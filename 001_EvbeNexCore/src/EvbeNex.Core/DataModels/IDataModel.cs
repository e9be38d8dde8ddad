/*
 * Shared in-memory app state: the signed-in user and token, notification settings, language,
 * catalog, news, guidance, support and customer collections, filter choices, and markers of the
 * screen a navigation came from. Most events have a matching Raise member. The two unread-count
 * events are the exception: they are EventHandler<int> changed events with no Raise member here.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Messages;
using EvbeNex.Core.Models;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.DataModels
{
    /// <summary>
    /// Handlers of ItemFilterSupportReceived get an int index, the same value
    /// RaiseFilterItemSupport takes.
    /// </summary>
    public delegate void ItemFilterSupportChangeDelegate(int idx);
    /// <summary>
    /// LoginReceived carries an AccountStatus rather than a bool, so handlers must tell Success
    /// apart from NotFound, UserLocked, RequestTimeout, Unauthorized and Failed.
    /// </summary>
    public delegate void LoginReceivedDelegate(AccountStatus loginStatus);
    public delegate void RegisterReceivedDelegate(RegisterStatus status);
    public delegate void NetworkErrorDelegate(NetworkStatus networkStatus);

    public interface IDataModel
    {
        /// <summary>
        /// DataReceived and DataAdvanceSearchFilterReceived share DataReceivedDelegate, and their
        /// Raise members each take a WsCommand and an ApiStatus.
        /// </summary>
        event DataReceivedDelegate DataReceived;
        event DataReceivedDelegate DataAdvanceSearchFilterReceived;
        event LoginReceivedDelegate LoginReceived;
        event RegisterReceivedDelegate RegisterReceived;
        /// <summary>
        /// A plain EventHandler, paired with the parameterless RaiseUnauthorizedAccessed.
        /// </summary>
        event EventHandler UnauthorizedAccessed;
        event NetworkErrorDelegate NetworkError;
        event ItemFilterSupportChangeDelegate ItemFilterSupportReceived;

        UserDto CurrentUser { get; set; }
        string Token { get; set; }
        bool WarningNotificationEnabled { get; set; }
        bool ProductNotificationEnabled { get; set; }
        bool NewsNotificationEnabled { get; set; }
        bool IsNewAppVersionAvailable { get; set; }
       
        LanguageType Language { get; set; }
        /// <summary>
        /// LanguageUpdated is a member separate from the Language setter and is paired with
        /// RaiseLanguageUpdated.
        /// </summary>
        event EventHandler LanguageUpdated;
        void RaiseLanguageUpdated();
       
        List<Promotion> Promotions { get; set; }
        /// <summary>
        /// ProNotificationAmount and UnreadOrderNotificationAmount each sit beside an
        /// EventHandler&lt;int&gt; changed event, and neither event has a Raise member in this
        /// interface.
        /// </summary>
        int ProNotificationAmount { get; set; }
        event EventHandler<int> UnreadProNotificationChanged;
        int UnreadOrderNotificationAmount { get; set; }
        event EventHandler<int> UnreadOrderNotificationAmountChanged;

        /// <summary>
        /// Single current selections, kept apart from the Categories and Brands collections below.
        /// </summary>
        Brand BrandSelected { get; set; }
        Category CategorySelected { get; set; }
        /// <summary>
        /// The catalog collections are searched by the Guid lookups further down, such as
        /// GetBrandById and GetCategorydById.
        /// </summary>
        ICollection<Category> Categories { get; set; }
        ICollection<Category> CategoriesForLeftMenu { get; set; }
        ICollection<SubCategory> SubCategorys { get; set; }
        ICollection<LowerSubCategory> LowerSubCategorys { get; set; }
        ICollection<Brand> Brands { get; set; }
        ICollection<ProductDto> FilteredProducts { get; set; }
        ICollection<ProductDto> FavoriteProducts { get; set; }
        ICollection<NewsTopic> NewsTopics { get; set; }
        NewsTopic VideoTopic { get; set; }
        ICollection<SupportRequest> SupportRequests { get; set; }
        ICollection<GuidanceTopic> GuidanceTopics { get; set; }
        ICollection<FactoryDto> FactoryDtos { get; set; }
        /// <summary>
        /// Unlike the ICollection properties, MyCustomers is an ObservableCollection, so adding or
        /// removing customers raises CollectionChanged.
        /// </summary>
        ObservableCollection<CustomerInfoDto> MyCustomers { get; set; }
        ICollection<Brand> MyBrands { get; set; }
        ICollection<string> AllTags { get; set; }
        NewsTopic WarningTopic { get; set; }

        FilterData FilterData { get; set; }
        /// <summary>
        /// Also an ObservableCollection, so changes to the filter support items raise
        /// CollectionChanged.
        /// </summary>
        ObservableCollection<FilterItemSupportViewModel> CurrentFilterItemSupport { get; set; }

        GuidanceFilter TutorialFilter { get; set; }
        GuidancesByTag GuidancesByTag { get; set; }
        ICollection<Guidance> FilterredTutorials { get; set; }
        ICollection<Guidance> FavouriteTutorials { get; set; }
        ICollection<Location> Locations { get; set; }
        Guid SelectedTutorialTopicId { get; set; }

        ToolResultMessage ToolResultMessage { get; set; }
        QuestionMessage QuestionMessage { get; set; }
        AboutInformation AboutInformation { get; set; }

        /// <summary>
        /// OrderModel has no setter in this interface. The order changes only through
        /// LoadOrderProductFromAppDataLoader, ReplaceOrder and ClearOrder.
        /// </summary>
        OrderModel OrderModel { get;}
        void LoadOrderProductFromAppDataLoader();
        void ReplaceOrder(OrderModel completeOrder);
        void ClearOrder();

        void UpdateAboutScreenInformation(AboutInformation latestInfo);
        void RaiseDataReceived(WsCommand wsCommand, ApiStatus statusCode);
        void RaiseDataAdvanceSearchFilterReceived(WsCommand wsCommand, ApiStatus statusCode);
        void RaiseLoginStatus(AccountStatus login);
        void RaiseRegisterStatus(RegisterStatus login);
        void RaiseUnauthorizedAccessed();
        void RaiseNetworkError(NetworkStatus networkStatus);
        void RaiseFilterItemSupport(int idx);
        void ClearAllData();
        Brand GetBrandById(Guid Id);
        Category GetCategorydById(Guid Id);
        SubCategory GetSubCategoryById(Guid Id);
        LowerSubCategory GetLowerSubCategoryById(Guid Id);
        Guidance GetTutorialById(Guid tutorialId);
        NewsTopic GetNewsTopicById(Guid Id);
        /// <summary>
        /// News lookup needs both the topic id and the news id, whereas the other lookups take a
        /// single Guid.
        /// </summary>
        News GetNewsById(Guid newsTopicId, Guid newsId);
        GuidanceTopic GetGuidanceTopicById(Guid guidanceTopicId);
        ICollection<SubCategory> SubCategoriesByCategoryId(Guid categoryId);
        ICollection<LowerSubCategory> LowerCategoriesBySubCategoryId(Guid subCategoryId);
        ProductDto GetProductById(Guid productId);
        SupportRequest GetQuestionById(Guid supportId);
        /// <summary>
        /// Takes a start index and a count, and returns a List rather than the ICollection type
        /// used by SupportRequests.
        /// </summary>
        List<SupportRequest> QuestionsFromIndex(int index, int count);
        
        bool IsScannedQrSuccesful { get; set; }
        JumpFromScreen FromScreen { get; set; }


        /// <summary>
        /// Each filter has a Temp twin of the same type, so two values of each can be held at once.
        /// SupportFilter names these three kinds.
        /// </summary>
        FilterStatus FilterStatus { get; set; }
        FilterStatus TempFilterStatus { get; set; }
        FilterTime FilterTime { get; set; }
        FilterTime TempFilterTime { get; set; }
        FilterVote FilterVote { get; set; }
        FilterVote TempFilterVote { get; set; }
        /// <summary>
        /// Plain List&lt;string&gt; values, the same shape that the title and most-searched calls
        /// of INewsService and IProductService return.
        /// </summary>
        List<string> AllNewsTitles { get; set; }
        List<string> AllProductsTitles { get; set; }
        List<string> MostSearchedNews { get; set; }
        List<string> MostSearchedProducts { get; set; }
        /// <summary>
        /// Navigation origin markers are enums whose zero value is None, or bools, so an unset
        /// marker reads as None or false.
        /// </summary>
        JumpFromToQuestionView JumpFromToQuestionView { get; set; }
        JumpFromToCreateVisit JumpFromToCreateVisit { get; set; }
        JumpFromToDetailVisit JumpFromToDetailVisit { get; set; }
        JumpFromUpdateReportVisitView JumpFromUpdateReportVisitView { get; set; }
        bool JumpFromDetailVisitToOther { get; set; }
        bool JumpFromReceivedReport { get; set; }

        /// <summary>
        /// PhoneForLogin and LatestUpdatedAppVersion are plain strings;
        /// IAppDataLoader.UpdateAppVersion also takes a version string.
        /// </summary>
        string PhoneForLogin { get; set; }
        string LatestUpdatedAppVersion { get; set; }
    }
}
