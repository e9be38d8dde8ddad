/*
 * App shell after log-in: it holds the state bound by the top bar, the left menu, the bottom menu
 * and the search box, and it routes taps, deep links, push notification taps and messenger
 * messages to the screens. The constructor sets the static Instance, builds the bottom menu items
 * from the user's role, subscribes to messages and DataModel events, and starts LoadData in the
 * background. Detail screens are tracked in BackObjectList; back handling publishes a BackMessage
 * for the top one instead of closing it here. Search input is relayed as SearchMessage,
 * TriggerSearchMessage and ClearSearchMessage to whichever tab listens. Log-out disposes the
 * subscriptions, clears both stacks, clears Instance and closes the shell.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers.Interface;
using EvbeNex.Core.Messages;
using EvbeNex.Core.Models;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.CustomerPro;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Core.ViewModels.MyCustomer;
using EvbeNex.Core.ViewModels.NewsCore;
using EvbeNex.Core.ViewModels.Orders.Orders;
using EvbeNex.Core.ViewModels.Orders.OrderLists;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Core.ViewModels.Products;
using EvbeNex.Core.ViewModels.Settings.AccountInfos;
using EvbeNex.Core.ViewModels.Support;
using EvbeNex.Core.ViewModels.Visits;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using I18NPortable;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using MvvmCross.ViewModels;

namespace EvbeNex.Core.ViewModels
{
    /// <summary>
    /// The app's shell: top bar (title, search, shortcuts), bottom menu, left menu; hosts every detail screen
    /// </summary>
    public class MasterViewModel : UtilityViewModel, IMasterViewModel
    {
        #region constants

        /// <summary>
        /// IsGuest compares the current user with these two constants; either one matching is
        /// enough.
        /// </summary>
        private const string GuestPhoneNumber = "0000000000";
        private const string GuestUsername = "Guest";
        /// <summary>
        /// Background of the selected language button; the other button gets InactiveLanguageColor.
        /// </summary>
        private static readonly Color ActiveLanguageColor = Color.FromArgb(0, 114, 188);
        private static readonly Color InactiveLanguageColor = Color.White;

        #endregion

        #region dependencies

        private readonly IAccountService _accountService;
        private readonly IProductService _productService;
        private readonly IPromotionService _promotionService;
        private readonly IHotlineService _hotlineService;
        private readonly IOrderService _orderService;
        private readonly INewsService _newsService;
        private readonly ITutorialService _tutorialService;

        #endregion

        #region variables

        /// <summary>
        /// Holding the tokens keeps the messenger subscriptions alive, since the MvvmCross
        /// messenger references subscribers weakly by default, and lets UnRegisterEvent dispose
        /// them all.
        /// </summary>
        private readonly List<MvxSubscriptionToken> _subscriptionTokens = new List<MvxSubscriptionToken>();
        /// <summary>
        /// Localization key of the current title, or null when the title was given as literal text;
        /// OnLanguageChanged uses it to translate the title again.
        /// </summary>
        private string _titleKey;
        private string _title;
        private bool _isMenuShown;
        private MenuIcon _leftIconType;
        private bool _isUnReadOrderIconShown;
        private bool _isSearchShown;
        private InputType _searchInputType;
        private SearchBoxIconType _searchBoxIconType;
        private bool _isBottomMenuShown;
        private bool _shouldRemoveSearchFieldFocus;
        private bool _isTitleBarHidden;
        private bool _isUnreadAnswerIconShown;
        private bool _isCartIconShown;
        private bool _isAddVisitIconShown;
        private bool _isAddCustomerIconShown;
        private bool _isNumberOfOrderedProductShown;
        private bool _isCancelSearchShown;
        private bool _isTruckIconSearchAreaShown;
        private bool _isBadgeOfTruckIconSearchAreaShown;
        private int _unreadAnswerAmount;
        private int _numberOfOrderedProduct;
        private List<MenuItemViewModel> _menuItemViewModels;
        private string _currentFileUrl;
        private string _searchHint;
        private string _searchKey;
        /// <summary>
        /// Whether the search field has focus; only while it is true do SearchKey changes publish
        /// suggestion requests.
        /// </summary>
        private bool _isSearchFocused;
        private bool _isProCustomer;
        private bool _isAllowOrderShown;
        private Color _enButtonBgColor;
        private Color _vnButtonBgColor;
        private string _hotlineNumber;
        private bool _isVietnameseClicked;
        private ObservableCollection<CategoryLeftMenuItemViewModel> _categoryLeftMenuItemViewModels;

        private MvxCommand<string> _universalLinkClickHandler;
        private MvxCommand<NotificationInfoDto> _remoteNotificationClickHandler;
        private ICommand _leftIconClickCommand;
        private ICommand _notificationProCommand;
        private ICommand _openOrderViewCommand;
        private ICommand _openCreateVisitViewCommand;
        private ICommand _openCreateCustomerViewCommand;
        private ICommand _showInititalViewCommand;
        private MvxCommand<bool> _focusSearchCommand;
        private ICommand _triggerSearchCommand;
        private ICommand _searchBoxIconClickCommand;
        private ICommand _cancelSearchCommand;
        private MvxCommand _ratingClickCommand;
        private MvxCommand _videoClickCommand;
        private MvxCommand _myOrderClickCommand;
        private MvxCommand _orderClickCommand;
        private MvxCommand _appInfoClickCommand;
        private MvxCommand _hotlineClickCommand;
        private MvxCommand _accountInfoClickCommand;
        private MvxCommand _termOfUseClickCommand;
        private MvxCommand _vnClickCommand;
        private MvxCommand _enClickCommand;

        #endregion

        #region static

        /// <summary>
        /// The shell shown now (null before log-in and after log-out)
        /// </summary>
        public new static IMasterViewModel Instance { get; private set; }

        #endregion

        #region constructor

        public MasterViewModel(IAccountService accountService, IProductService productService,
            IPromotionService promotionService, IHotlineService hotlineService, IOrderService orderService,
            INewsService newsService, ITutorialService tutorialService)
        {
            _accountService = accountService;
            _productService = productService;
            _promotionService = promotionService;
            _hotlineService = hotlineService;
            _orderService = orderService;
            _newsService = newsService;
            _tutorialService = tutorialService;

            // Set first so code run from here on, and screens created later such as
            // ProCustomerViewModel, can reach the shell through Instance.
            Instance = this;
            BackObjectList = new Stack<IMvxViewModel>();
            RecentStackOfCompletingOrder = new Stack<IMvxViewModel>();
            LeftIconType = MenuIcon.Hamburger;
            IsBottomMenuShown = true;
            SearchBoxIconType = SearchBoxIconType.Search;
            CategoryLeftMenuItemViewModels = new ObservableCollection<CategoryLeftMenuItemViewModel>();

            // The user counts as a Pro customer only when the request status is Approved; with no
            // current user this is false.
            IsProCustomer = DataModel.CurrentUser?.ProRequestStatus == ProRequestStatus.Approved;
            IsAllowOrderShown = DataModel.CurrentUser?.AllowOrder == true;
            // Going through the setter also sets the badge flag; with no order model the count is
            // 0.
            NumberOfOrderedProduct = DataModel.OrderModel?.NumberOfProductCode ?? 0;
            // InitMenuItems must run before RegisterEvents and LoadData, because their handlers,
            // such as UpdateProNotificationBadge, look items up in MenuItemViewModels.
            UpdateLanguageButtons();
            InitMenuItems();
            RegisterEvents();
            LoadData();
        }

        #endregion

        #region localized strings

        public string FullName => DataModel.CurrentUser?.FullName;
        public string ProfileText => Strings["Profile"];
        public string MyOrder => Strings["MyOrder"];
        public string Cart => Strings["Cart"];
        public string Rating => Strings["RateApp"];
        public string Video => Strings["Video"];
        public string AppInfo => Strings["AppInfo"];
        public string Hotline => Strings["Hotline"];
        public string TermOfUse => Strings["LicenseTitle"];
        public string Vietnamese => Strings["Vietnamese"];
        public string English => Strings["English"];

        #endregion

        #region properties

        /// <summary>
        /// Detail screens opened over the current tab, the top one first
        /// </summary>
        public Stack<IMvxViewModel> BackObjectList { get; set; }

        /// <summary>
        /// Order screens (order, complete order, order detail) to close together when an order is completed
        /// </summary>
        public Stack<IMvxViewModel> RecentStackOfCompletingOrder { get; set; }

        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        public bool IsMenuShown
        {
            get => _isMenuShown;
            set => SetProperty(ref _isMenuShown, value);
        }

        public MenuIcon LeftIconType
        {
            get => _leftIconType;
            set => SetProperty(ref _leftIconType, value);
        }

        public bool IsUnReadOrderIconShown
        {
            get => _isUnReadOrderIconShown;
            set => SetProperty(ref _isUnReadOrderIconShown, value);
        }

        public bool IsSearchShown
        {
            get => _isSearchShown;
            set => SetProperty(ref _isSearchShown, value);
        }

        public InputType SearchInputType
        {
            get => _searchInputType;
            set => SetProperty(ref _searchInputType, value);
        }

        public SearchBoxIconType SearchBoxIconType
        {
            get => _searchBoxIconType;
            set => SetProperty(ref _searchBoxIconType, value);
        }

        public bool IsBottomMenuShown
        {
            get => _isBottomMenuShown;
            set => SetProperty(ref _isBottomMenuShown, value);
        }

        /// <summary>
        /// Trigger: the view removes the focus from the search field
        /// </summary>
        public bool ShouldRemoveSearchFieldFocus
        {
            get => _shouldRemoveSearchFieldFocus;
            set
            {
                // Raised on every set; setting true also clears the focus flag at once, so
                // SearchKey changes stop publishing suggestions without waiting for the view's
                // focus event.
                _shouldRemoveSearchFieldFocus = value;
                if (value)
                {
                    _isSearchFocused = false;
                }
                RaisePropertyChanged(() => ShouldRemoveSearchFieldFocus);
            }
        }

        public bool IsTitleBarHidden
        {
            get => _isTitleBarHidden;
            set => SetProperty(ref _isTitleBarHidden, value);
        }

        public bool IsUnreadAnswerIconShown
        {
            get => _isUnreadAnswerIconShown;
            set => SetProperty(ref _isUnreadAnswerIconShown, value);
        }

        public bool IsCartIconShown
        {
            get => _isCartIconShown;
            set => SetProperty(ref _isCartIconShown, value);
        }

        public bool IsAddVisitIconShown
        {
            get => _isAddVisitIconShown;
            set => SetProperty(ref _isAddVisitIconShown, value);
        }

        public bool IsAddCustomerIconShown
        {
            get => _isAddCustomerIconShown;
            set => SetProperty(ref _isAddCustomerIconShown, value);
        }

        public bool IsNumberOfOrderedProductShown
        {
            get => _isNumberOfOrderedProductShown;
            set => SetProperty(ref _isNumberOfOrderedProductShown, value);
        }

        public bool IsCancelSearchShown
        {
            get => _isCancelSearchShown;
            set => SetProperty(ref _isCancelSearchShown, value);
        }

        public bool IsTruckIconSearchAreaShown
        {
            get => _isTruckIconSearchAreaShown;
            set => SetProperty(ref _isTruckIconSearchAreaShown, value);
        }

        public bool IsBadgeOfTruckIconSearchAreaShown
        {
            get => _isBadgeOfTruckIconSearchAreaShown;
            set => SetProperty(ref _isBadgeOfTruckIconSearchAreaShown, value);
        }

        public int UnreadAnswerAmount
        {
            get => _unreadAnswerAmount;
            set => SetProperty(ref _unreadAnswerAmount, value);
        }

        /// <summary>
        /// Number of product codes in the cart (badge of the truck icon)
        /// </summary>
        public int NumberOfOrderedProduct
        {
            get => _numberOfOrderedProduct;
            set
            {
                // The badge follows the count even when SetProperty reports no change: 3 shows it,
                // 0 hides it.
                SetProperty(ref _numberOfOrderedProduct, value);
                IsBadgeOfTruckIconSearchAreaShown = value > 0;
            }
        }

        public List<MenuItemViewModel> MenuItemViewModels
        {
            get => _menuItemViewModels;
            set => SetProperty(ref _menuItemViewModels, value);
        }

        /// <summary>
        /// Url of the attachment to open (the view downloads or shows it)
        /// </summary>
        public string CurrentFileUrl
        {
            get => _currentFileUrl;
            set
            {
                _currentFileUrl = value;
                RaisePropertyChanged(() => CurrentFileUrl);
            }
        }

        public string SearchHint
        {
            get => _searchHint;
            set => SetProperty(ref _searchHint, value);
        }

        /// <summary>
        /// Text of the search box; while the box has the focus, each change asks the current tab for suggestions
        /// </summary>
        public string SearchKey
        {
            get => _searchKey;
            set
            {
                // An unchanged value returns early, so the icon is not updated and no
                // SearchMessage is published.
                if (!SetProperty(ref _searchKey, value))
                {
                    return;
                }

                // Empty text shows the search icon and any text the clear icon;
                // OnSearchBoxIconClick decides what a tap does from this value.
                SearchBoxIconType = string.IsNullOrEmpty(value) ? SearchBoxIconType.Search : SearchBoxIconType.Clear;
                if (_isSearchFocused)
                {
                    Messenger.Publish(new SearchMessage(this, true, value));
                }
            }
        }

        public bool IsProCustomer
        {
            get => _isProCustomer;
            set => SetProperty(ref _isProCustomer, value);
        }

        public bool IsAllowOrderShown
        {
            get => _isAllowOrderShown;
            set => SetProperty(ref _isAllowOrderShown, value);
        }

        public Color EnButtonBgColor
        {
            get => _enButtonBgColor;
            set => SetProperty(ref _enButtonBgColor, value);
        }

        public Color VnButtonBgColor
        {
            get => _vnButtonBgColor;
            set => SetProperty(ref _vnButtonBgColor, value);
        }

        public string HotlineNumber
        {
            get => _hotlineNumber;
            set => SetProperty(ref _hotlineNumber, value);
        }

        public bool IsVietnameseClicked
        {
            get => _isVietnameseClicked;
            set => SetProperty(ref _isVietnameseClicked, value);
        }

        /// <summary>
        /// Product categories of the left menu
        /// </summary>
        public ObservableCollection<CategoryLeftMenuItemViewModel> CategoryLeftMenuItemViewModels
        {
            get => _categoryLeftMenuItemViewModels;
            set => SetProperty(ref _categoryLeftMenuItemViewModels, value);
        }

        /// <summary>
        /// With no current user both comparisons are false, so a missing user is not treated as a
        /// guest.
        /// </summary>
        private bool IsGuest => DataModel.CurrentUser?.PhoneNumber == GuestPhoneNumber
                                || DataModel.CurrentUser?.Username == GuestUsername;

        /// <summary>
        /// MenuItemViewModel.SelectedItem is static; with nothing selected the back message is
        /// tagged with the News menu.
        /// </summary>
        private MenuType CurrentMenuType => MenuItemViewModel.SelectedItem?.MenuType ?? MenuType.News;

        #endregion

        #region commands

        public MvxCommand<string> UniversalLinkClickHandler =>
            _universalLinkClickHandler ?? (_universalLinkClickHandler = new MvxCommand<string>(OnUniversalLinkClicked));

        public MvxCommand<NotificationInfoDto> RemoteNotificationClickHandler =>
            _remoteNotificationClickHandler ?? (_remoteNotificationClickHandler = new MvxCommand<NotificationInfoDto>(OnRemoteNotificationClicked));

        public ICommand LeftIconClickCommand => _leftIconClickCommand ?? (_leftIconClickCommand = new MvxCommand(OnLeftIconClick));

        public ICommand NotificationProCommand => _notificationProCommand ?? (_notificationProCommand = new MvxLockedButtonCommand(OnNotificationProCommand));

        public ICommand OpenOrderViewCommand => _openOrderViewCommand ?? (_openOrderViewCommand = new MvxLockedButtonCommand(OpenOrderView));

        public ICommand OpenCreateVisitViewCommand => _openCreateVisitViewCommand ?? (_openCreateVisitViewCommand = new MvxLockedButtonCommand(OnOpenCreateVisitView));

        public ICommand OpenCreateCustomerViewCommand => _openCreateCustomerViewCommand ?? (_openCreateCustomerViewCommand = new MvxLockedButtonCommand(OnOpenCreateCustomerView));

        public ICommand ShowInititalViewCommand => _showInititalViewCommand ?? (_showInititalViewCommand = new MvxCommand(OnShowInitialView));

        public MvxCommand<bool> FocusSearchCommand => _focusSearchCommand ?? (_focusSearchCommand = new MvxCommand<bool>(OnFocusSearch));

        public ICommand TriggerSearchCommand => _triggerSearchCommand ?? (_triggerSearchCommand = new MvxCommand(OnTriggerSearch));

        public ICommand SearchBoxIconClickCommand => _searchBoxIconClickCommand ?? (_searchBoxIconClickCommand = new MvxCommand(OnSearchBoxIconClick));

        public ICommand CancelSearchCommand => _cancelSearchCommand ?? (_cancelSearchCommand = new MvxCommand(OnCancelSearch));

        public MvxCommand RatingClickCommand => _ratingClickCommand ?? (_ratingClickCommand = new MvxLockedButtonCommand(() => OpenFromLeftMenu<PopupRateAppViewModel>()));

        public MvxCommand VideoClickCommand => _videoClickCommand ?? (_videoClickCommand = new MvxLockedButtonCommand(() => OpenFromLeftMenu<VideoListViewModel>()));

        public MvxCommand MyOrderClickCommand => _myOrderClickCommand ?? (_myOrderClickCommand = new MvxLockedButtonCommand(OnMyOrderClick));

        public MvxCommand OrderClickCommand => _orderClickCommand ?? (_orderClickCommand = new MvxLockedButtonCommand(OpenOrderView));

        public MvxCommand AppInfoClickCommand => _appInfoClickCommand ?? (_appInfoClickCommand = new MvxLockedButtonCommand(() => OpenFromLeftMenu<AboutViewModel>()));

        /// <summary>
        /// Dials the hotline of the left menu
        /// </summary>
        public MvxCommand HotlineClickCommand => _hotlineClickCommand ?? (_hotlineClickCommand = new MvxLockedButtonCommand(() => Mvx.IoCProvider.Resolve<MvvmCross.Plugin.PhoneCall.IMvxPhoneCallTask>().MakePhoneCall(Hotline, HotlineNumber)));

        public MvxCommand AccountInfoClickCommand => _accountInfoClickCommand ?? (_accountInfoClickCommand = new MvxLockedButtonCommand(() => OpenFromLeftMenu<BaseAccountInfoViewModel>()));

        public MvxCommand TermOfUseClickCommand => _termOfUseClickCommand ?? (_termOfUseClickCommand = new MvxLockedButtonCommand(OnTermOfUseClick));

        /// <summary>
        /// Both language commands go through ChangeLanguage, which returns at once when the
        /// language is already selected.
        /// </summary>
        public MvxCommand VnClickCommand => _vnClickCommand ?? (_vnClickCommand = new MvxLockedButtonCommand(() => ChangeLanguage(LanguageType.Vietnamese)));

        public MvxCommand EnClickCommand => _enClickCommand ?? (_enClickCommand = new MvxLockedButtonCommand(() => ChangeLanguage(LanguageType.English)));

        #endregion

        #region public methods

        /// <summary>
        /// Read the number of unread business-info notifications (badge of the Customer menu item)
        /// </summary>
        public async void GetUnreadPromotion()
        {
            // Only Pro customers have the business-info badge, so no request is made for anyone
            // else.
            if (!IsProCustomer)
            {
                return;
            }

            var response = await _promotionService.GetUnreadTopic();
            // Only an OK response updates the count and badge; a failed or null response leaves
            // the previous values.
            if (response != null && response.StatusCode == HttpStatusCode.OK)
            {
                DataModel.ProNotificationAmount = response.Data;
                UpdateProNotificationBadge(response.Data);
            }
        }

        /// <summary>
        /// Title of the top bar
        /// </summary>
        /// <param name="text">a localization key, or the text itself</param>
        /// <param name="isKey">true when text is a localization key</param>
        public void UpdateTitle(string text, bool isKey = true)
        {
            // For example, UpdateTitle("CustomerTabTitle") keeps the key and shows its upper-cased
            // translation, while UpdateTitle("abc", false) shows "abc" and clears the key, so a
            // language change leaves that title as it is.
            _titleKey = isKey ? text : null;
            Title = isKey ? Strings[text].ToUpper() : text;
        }

        public void PushViewModelToRecentStackOfCompletingOrder(IMvxViewModel viewmodel)
        {
            RecentStackOfCompletingOrder.Push(viewmodel);
        }

        public void PopViewModelFromRecentStackOfCompletingOrder(IMvxViewModel viewmodel)
        {
            // A view model that is not in the stack leaves it unchanged.
            if (!RecentStackOfCompletingOrder.Contains(viewmodel))
            {
                return;
            }

            // Enumerating a Stack goes from top to bottom and the Stack constructor pushes in
            // order, so the list is reversed first to keep the order: top to bottom C, B, A
            // without B gives C, A, reversed A, C, rebuilt with C on top again. Every occurrence
            // of the view model is removed.
            var remaining = RecentStackOfCompletingOrder.Where(x => x != viewmodel).Reverse().ToList();
            RecentStackOfCompletingOrder = new Stack<IMvxViewModel>(remaining);
        }

        #endregion

        #region initialization

        private void InitMenuItems()
        {
            // SalesVolumesService serves customers and sales staff only: a sales manager (Rep) has no Customers tab with its sales volumes
            var menuTypes = DataModel.CurrentUser?.Role switch
            {
                UserRole.Sales => new[] { MenuType.MyCustomer, MenuType.Visit, MenuType.News, MenuType.Product, MenuType.Setting },
                UserRole.Rep => new[] { MenuType.Visit, MenuType.News, MenuType.Product, MenuType.Setting },
                _ => new[] { MenuType.Customer, MenuType.News, MenuType.Product, MenuType.Support, MenuType.Setting }
            };

            // The array order is the menu order, and its first item is what OnShowInitialView
            // opens when no item is active.
            MenuItemViewModels = menuTypes.Select(menuType => new MenuItemViewModel(menuType)).ToList();
        }

        private void RegisterEvents()
        {
            // Each token goes into _subscriptionTokens so UnRegisterEvent can dispose it.
            _subscriptionTokens.Add(Messenger.Subscribe<IndicatorMessage>(OnIndicatorMessage));
            _subscriptionTokens.Add(Messenger.Subscribe<ToastMessage>(message => ShowMessage(message.ToastText)));
            _subscriptionTokens.Add(Messenger.Subscribe<ChangeTitleMessage>(message => UpdateTitle(message.Title, false)));
            _subscriptionTokens.Add(Messenger.Subscribe<MenuItemActivationMessage>(OnMenuItemActivation));
            _subscriptionTokens.Add(Messenger.Subscribe<LogoutMessage>(OnLogout));

            DataModel.UnreadProNotificationChanged += OnUnreadProNotificationChanged;

            // The link and notification callbacks are wired only when an IEventDataTransferHelper
            // is registered; both go through the same command handlers the shell uses itself.
            if (Mvx.IoCProvider.TryResolve<IEventDataTransferHelper>(out var eventDataTransferHelper))
            {
                eventDataTransferHelper.UniversalLinkHandler = (sender, url) => UniversalLinkClickHandler.Execute(url);
                eventDataTransferHelper.NotificationClickHandler = (sender, notification) => RemoteNotificationClickHandler.Execute(notification);
            }
        }

        /// <summary>
        /// Load what the shell shows (left menu categories, hotline, order flags, unread notifications), then register the device for push
        /// </summary>
        private void LoadData()
        {
            // The whole load runs on the thread pool, so the constructor returns before any of
            // this data is present.
            Task.Run(async () =>
            {
                // Categories are fetched only when none are cached in DataModel; later shells
                // reuse the cached list.
                if (DataModel.CategoriesForLeftMenu == null)
                {
                    DataModel.CategoriesForLeftMenu = await _productService.GetCategoriesForLeftMenu();
                }
                InitCategoryLeftMenuItems();

                HotlineNumber = await _hotlineService.GetHotlineNumber();

                // Guests and a missing user skip the per-user order flags, which keep their
                // constructor values.
                if (DataModel.CurrentUser != null && !IsGuest)
                {
                    // The fetched permission is stored both on the user and in the bound property.
                    IsAllowOrderShown = DataModel.CurrentUser.AllowOrder = await _accountService.GetAllowOrder();
                    IsUnReadOrderIconShown = await _orderService.GetUnreadOnMyOrders();
                }

                // GetUnreadPromotion is async void and not awaited, so device registration starts
                // without waiting for the unread count.
                GetUnreadPromotion();
                _accountService.RegisterDeviceIfNeeded();
            });
        }

        private void InitCategoryLeftMenuItems()
        {
            // A null category list gives an empty left menu rather than an exception.
            var items = (DataModel.CategoriesForLeftMenu ?? new List<Category>())
                .Select(category => new CategoryLeftMenuItemViewModel(category));
            CategoryLeftMenuItemViewModels = new ObservableCollection<CategoryLeftMenuItemViewModel>(items);
        }

        #endregion

        #region command handlers

        /// <summary>
        /// Opens the screen of the active menu item (the first one when none is active), then what the app was opened for
        /// </summary>
        private void OnShowInitialView()
        {
            // InitMenuItems gives every role at least four items, so First has one to take when
            // none is active.
            var menuItem = MenuItemViewModels.FirstOrDefault(x => x.IsActive) ?? MenuItemViewModels.First();
            menuItem.ItemClickCommand.Execute(null);

            // The upgrade popup opens over the first screen when a newer app version is flagged.
            if (DataModel.IsNewAppVersionAvailable)
            {
                NavigationService.Navigate<PopupUpgradeAppViewModel>();
            }

            var appData = AppDataLoader.AppData;
            // A stored universal link takes precedence over stored notification data; each is
            // cleared before it is handled, so it is not handled again on the next start.
            if (!string.IsNullOrEmpty(appData.UniversalUrl))
            {
                AppDataLoader.ClearUniversalLinkData();
                UniversalLinkClickHandler.Execute(appData.UniversalUrl);
            }
            else if (appData.RemoteNotificationData != null)
            {
                AppDataLoader.ClearNotificationData();
                RemoteNotificationClickHandler.Execute(appData.RemoteNotificationData);
            }
        }

        private void OnLeftIconClick()
        {
            // The back icon means a detail screen is open, so it goes back; otherwise the icon
            // toggles the left menu.
            if (LeftIconType == MenuIcon.Back)
            {
                GoBack();
                return;
            }

            IsMenuShown = !IsMenuShown;
        }

        protected override void OnBackCommand()
        {
            // The device back button first closes the left menu, then a detail screen, and only at
            // the root sends the app to the background.
            if (IsMenuShown)
            {
                IsMenuShown = false;
                return;
            }

            if (BackObjectList.Count > 0)
            {
                GoBack();
                return;
            }

            ShouldMoveToBackground = true;
        }

        /// <summary>
        /// Close the detail screen on top: the screen closes itself on the BackMessage
        /// </summary>
        private void GoBack()
        {
            // With nothing to go back to, the icon is reset to the hamburger instead of publishing
            // a message.
            if (BackObjectList.Count == 0)
            {
                LeftIconType = MenuIcon.Hamburger;
                return;
            }

            // Peek leaves the screen in BackObjectList; this method does not pop it.
            Messenger.Publish(new BackMessage(this, CurrentMenuType, BackObjectList.Peek()));
        }

        /// <summary>
        /// The unread-answer icon: the user's questions and their answers
        /// </summary>
        private void OnNotificationProCommand()
        {
            if (IsGuest)
            {
                ShowMessage(Strings["LoginRequired"]);
                return;
            }

            // The badge and count are cleared before the questions screen opens.
            IsUnreadAnswerIconShown = false;
            UnreadAnswerAmount = 0;
            NavigationService.Navigate<QuestionsUserViewModel>();
        }

        /// <summary>
        /// The cart: the order being built
        /// </summary>
        private void OpenOrderView()
        {
            IsMenuShown = false;
            if (IsGuest)
            {
                ShowMessage(Strings["LoginRequired"]);
                return;
            }

            // The shared DataModel.OrderModel is passed, so the order screen edits the same cart
            // whose product count the badge shows.
            NavigationService.Navigate<OrderViewModel, OrderModel>(DataModel.OrderModel);
        }

        private void OnOpenCreateVisitView()
        {
            // Records that the create-visit flow started from the dashboard before the screen
            // opens.
            DataModel.JumpFromToCreateVisit = JumpFromToCreateVisit.DashboardView;
            NavigationService.Navigate<CreateVisitViewModel>();
        }

        private void OnOpenCreateCustomerView()
        {
            // Opens the create screen with a null CustomerInfoDto.
            NavigationService.Navigate<CreateMyCustomerViewModel, CustomerInfoDto>(null);
        }

        /// <summary>
        /// My orders: the orders managed by a sales staff when allowed, otherwise the user's own orders
        /// </summary>
        private async void OnMyOrderClick()
        {
            IsMenuShown = false;
            if (IsGuest)
            {
                ShowMessage(Strings["LoginRequired"]);
                return;
            }

            IsUnReadOrderIconShown = false;
            // Customers never reach the permission call because of the short-circuit; for any
            // other role, including a missing user, the server decides between the two lists.
            if (DataModel.CurrentUser?.Role != UserRole.Customer && await _accountService.GetSalesManageOrdersPermission())
            {
                await NavigationService.Navigate<SalesStaffOrderListViewModel>();
            }
            else
            {
                await NavigationService.Navigate<BaseOrderListViewModel>();
            }
        }

        private void OnTermOfUseClick()
        {
            IsMenuShown = false;
            // With no user or no country, the terms are opened for Country.VN.
            NavigationService.Navigate<PopupTermOfUseViewModel, Country>(DataModel.CurrentUser?.Country ?? Country.VN);
        }

        private void OpenFromLeftMenu<TViewModel>() where TViewModel : IMvxViewModel
        {
            IsMenuShown = false;
            NavigationService.Navigate<TViewModel>();
        }

        private void OnFocusSearch(bool isFocused)
        {
            _isSearchFocused = isFocused;
            // The cancel button shows while the field has focus or holds text.
            IsCancelSearchShown = isFocused || !string.IsNullOrEmpty(SearchKey);
            // Published on both focus and blur, with the current text, so the tab can show or hide
            // its suggestions.
            Messenger.Publish(new SearchMessage(this, isFocused, SearchKey));
        }

        private void OnTriggerSearch()
        {
            // Whitespace-only text, for example "  ", triggers nothing.
            if (string.IsNullOrWhiteSpace(SearchKey))
            {
                return;
            }

            ShouldHideKeyboard = true;
            // Removing the focus first clears the focus flag, so later SearchKey changes do not
            // publish suggestions over the results.
            ShouldRemoveSearchFieldFocus = true;
            IsCancelSearchShown = true;
            Messenger.Publish(new TriggerSearchMessage(this, SearchKey));
        }

        private void OnSearchBoxIconClick()
        {
            if (SearchBoxIconType == SearchBoxIconType.Clear)
            {
                // Clearing through the setter switches the icon back to search and, while the
                // field has focus, publishes a suggestion request for empty text.
                SearchKey = string.Empty;
                return;
            }

            OnTriggerSearch();
        }

        private void OnCancelSearch()
        {
            // The focus is removed before SearchKey is set to null, so clearing the text publishes
            // no suggestion message; ClearSearchMessage is the only message sent.
            ShouldRemoveSearchFieldFocus = true;
            ShouldHideKeyboard = true;
            SearchKey = null;
            IsCancelSearchShown = false;
            Messenger.Publish(new ClearSearchMessage(this));
        }

        /// <summary>
        /// Switch the app language on the server, then locally
        /// </summary>
        private async void ChangeLanguage(LanguageType language)
        {
            // Choosing the language already in use does nothing, with no server call.
            if (DataModel.Language == language)
            {
                return;
            }

            ShowIndicator();
            // The server call comes first; local state changes only when it reports success.
            var isChanged = await _accountService.ChangeLanguage();
            HideIndicator();
            if (!isChanged)
            {
                ShowMessage(Strings["ServerFailed"]);
                return;
            }

            DataModel.Language = language;
            // The locale name is the enum name, for example LanguageType.English gives "English".
            I18N.Current.Locale = Enum.GetName(typeof(LanguageType), language);
            AppDataLoader.UpdateLanguage(language);
            UpdateLanguageButtons();
            DataModel.RaiseLanguageUpdated();
        }

        private void UpdateLanguageButtons()
        {
            // Vietnamese colors the VN button and whitens EN; any other language does the reverse.
            IsVietnameseClicked = DataModel.Language == LanguageType.Vietnamese;
            VnButtonBgColor = IsVietnameseClicked ? ActiveLanguageColor : InactiveLanguageColor;
            EnButtonBgColor = IsVietnameseClicked ? InactiveLanguageColor : ActiveLanguageColor;
        }

        /// <summary>
        /// Deep link: https://…/applinks/{DeeplinkType}[/{topicId}]/{id}
        /// </summary>
        private async void OnUniversalLinkClicked(string url)
        {
            // Empty or non-absolute URLs are ignored.
            if (string.IsNullOrEmpty(url) || !Uri.TryCreate(url, UriKind.Absolute, out var uri))
            {
                return;
            }

            // For the path /applinks/News/{topicId}/{id} the segments are applinks, News, the
            // topic id and the id, and anything before "applinks" is ignored.
            var segments = uri.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            var index = Array.FindIndex(segments, s => s.Equals("applinks", StringComparison.OrdinalIgnoreCase));
            // The link needs a segment after "applinks" that parses, ignoring case, as a
            // DeeplinkType; otherwise nothing happens.
            if (index < 0 || index + 1 >= segments.Length
                || !Enum.TryParse<DeeplinkType>(segments[index + 1], true, out var deeplinkType))
            {
                return;
            }

            // Every segment after the type becomes an id, and a segment that is not a GUID becomes
            // Guid.Empty, which keeps the positions of the others.
            var ids = segments.Skip(index + 2)
                .Select(s => Guid.TryParse(s, out var id) ? id : Guid.Empty)
                .ToArray();

            switch (deeplinkType)
            {
                // News needs two ids, the topic first and the news second; with fewer the link is
                // ignored.
                case DeeplinkType.News when ids.Length >= 2:
                    var news = await _newsService.GetNewsById(ids[0], ids[1]);
                    if (news != null)
                    {
                        await NavigationService.Navigate<NewsDetailsViewModel, News>(news);
                    }
                    break;

                // Products and Tutorials use the last id, so an optional topic segment before it
                // does not matter.
                case DeeplinkType.Products when ids.Length >= 1:
                    await NavigationService.Navigate<ProductDetailsViewModel, Guid>(ids[ids.Length - 1]);
                    break;

                case DeeplinkType.Tutorials when ids.Length >= 1:
                    var tutorial = await _tutorialService.GetById(ids[ids.Length - 1]);
                    if (tutorial != null)
                    {
                        await NavigationService.Navigate<TutorialDetailsViewModel, Guidance>(tutorial);
                    }
                    break;

                // ProPage and MyCustomers use no ids and open the matching menu tab.
                case DeeplinkType.ProPage:
                    ClickMenuItem(MenuType.Customer);
                    break;

                case DeeplinkType.MyCustomers:
                    ClickMenuItem(MenuType.MyCustomer);
                    break;
            }
        }

        /// <summary>
        /// Tap on a push notification
        /// </summary>
        private void OnRemoteNotificationClicked(NotificationInfoDto notification)
        {
            if (notification == null)
            {
                return;
            }

            // New promotions open the business-info list; a notification with both ids is turned
            // into a News link and handled like any deep link; anything else opens the News tab.
            if (notification.Category == NotificationCategory.NewPromotion)
            {
                NavigationService.Navigate<BusinessInfoNotificationsViewModel>();
            }
            else if (notification.TopicId != Guid.Empty && notification.TargetId != Guid.Empty)
            {
                // ShareUrlTemplate is filled with the News type, the topic id prefixed by a slash
                // and the target id, and the result goes through OnUniversalLinkClicked.
                UniversalLinkClickHandler.Execute(string.Format(ConstVariables.ShareUrlTemplate,
                    DeeplinkType.News, "/" + notification.TopicId, notification.TargetId));
            }
            else
            {
                ClickMenuItem(MenuType.News);
            }
        }

        private void ClickMenuItem(MenuType menuType)
        {
            // A menu type in the user's menu is opened by clicking its item; MyCustomer, which
            // only the Sales menu has, opens its list directly for other roles, and any other
            // missing type is ignored.
            var menuItem = MenuItemViewModels.FirstOrDefault(x => x.MenuType == menuType);
            if (menuItem != null)
            {
                menuItem.ItemClickCommand.Execute(null);
            }
            else if (menuType == MenuType.MyCustomer)
            {
                NavigationService.Navigate<MyCustomerListViewModel>();
            }
        }

        #endregion

        #region message and event handlers

        private void OnIndicatorMessage(IndicatorMessage message)
        {
            if (message.IsShown)
            {
                ShowIndicator(message.Message);
            }
            else
            {
                HideIndicator();
            }
        }

        private void OnMenuItemActivation(MenuItemActivationMessage message)
        {
            var menuItem = MenuItemViewModels.FirstOrDefault(x => x.MenuType == message.MenuType);
            if (menuItem != null)
            {
                // Only the matching item is set active here; a message for a type not in the menu
                // is ignored.
                menuItem.IsActive = true;
            }
        }

        private void OnUnreadProNotificationChanged(object sender, int amount)
        {
            UpdateProNotificationBadge(amount);
        }

        private void UpdateProNotificationBadge(int amount)
        {
            // Only the Customer menu item carries this badge; the Sales and Rep menus have none,
            // so the count is ignored for them.
            var menuItem = MenuItemViewModels.FirstOrDefault(x => x.MenuType == MenuType.Customer);
            if (menuItem == null)
            {
                return;
            }

            menuItem.IsUnreadProNotificationIconShown = amount > 0;
            // The count is shown as text, for example 5 as "5", and the icon is hidden for 0 or
            // less.
            menuItem.ProNotificationAmount = amount.ToString();
        }

        /// <summary>
        /// Log-out closes the shell (the popup has already opened the login screen)
        /// </summary>
        private void OnLogout(LogoutMessage message)
        {
            // Subscriptions are disposed before the stacks are cleared and Instance is set to
            // null, so no message reaches the shell while it closes.
            UnRegisterEvent();
            BackObjectList.Clear();
            RecentStackOfCompletingOrder.Clear();
            // After this, code that reads MasterViewModel.Instance gets null until a new shell is
            // constructed.
            Instance = null;
            NavigationService.Close(this);
        }

        protected override void OnLanguageChanged(object sender, EventArgs e)
        {
            base.OnLanguageChanged(sender, e);
            // Only a title set by key is translated again; a literal title stays as it is.
            if (_titleKey != null)
            {
                Title = Strings[_titleKey].ToUpper();
            }

            UpdateLanguageButtons();
            // The left menu category items are rebuilt from the cached categories after a language
            // change.
            InitCategoryLeftMenuItems();
        }

        protected override void UnRegisterEvent()
        {
            // Disposing each token ends its subscription, and clearing the list makes a second
            // call do nothing for the messenger.
            foreach (var token in _subscriptionTokens)
            {
                token.Dispose();
            }
            _subscriptionTokens.Clear();

            DataModel.UnreadProNotificationChanged -= OnUnreadProNotificationChanged;
        }

        #endregion
    }
}
