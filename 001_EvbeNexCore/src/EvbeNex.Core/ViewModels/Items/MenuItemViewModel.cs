/*
 * A side-menu entry view model. Each instance is built for one MenuType, and that type fixes its
 * pair of icon names, its title and the page a click opens. Two static members are shared by every
 * instance: SelectedItem and the click lock. Setting IsActive to true switches off the previously
 * selected entry, so the entries activated this way keep a single highlight. A click publishes a
 * MenuItemClickMessage, resets master state, activates the item, navigates, and then hides the
 * menu.
 */
using MvvmCross.Commands;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Messages;
using EvbeNex.Core.Helpers;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Visits;
using EvbeNex.Core.ViewModels.Settings;
using EvbeNex.Core.ViewModels.Support;
using EvbeNex.Core.ViewModels.CustomerPro;
using EvbeNex.Core.ViewModels.MyCustomer;
using EvbeNex.Core.ViewModels.NewsCore;
using EvbeNex.Core.ViewModels.Products;

namespace EvbeNex.Core.ViewModels.Items
{
    public class MenuItemViewModel : BaseItemViewModel
    {
        #region Constants

        /// <summary>
        /// Set once in the constructor; the IsActive setter copies one of the two into IconPath.
        /// </summary>
        private readonly string _activePath;
        private readonly string _unactivePath;

        #endregion Constants

        #region Properties

        /// <summary>
        /// Static, so one lock covers every menu item; while it is true, OnItemClick returns before
        /// doing anything.
        /// </summary>
        private static bool _isClickLocked = false;
        private string _iconPath;
        private bool _isActive;
        private bool _isUnreadProNotificationIconShown;
        private string _proNotificationAmount;

        #endregion Properties

        #region Functions

        /// <summary>
        /// Static and shared by all instances; it holds the item most recently activated through
        /// IsActive or clicked.
        /// </summary>
        public static MenuItemViewModel SelectedItem { get; private set; }
        public MenuType MenuType { get; }

        public MenuItemViewModel(MenuType menuType)
        {
            MenuType = menuType;
            // Each case assigns both icon names before IsActive, because the IsActive setter reads
            // them to pick IconPath. Customer and MyCustomer share the user icons, Report reuses
            // the support icons, and any other type falls to the settings icons.
            switch (menuType)
            {
                case MenuType.Customer:
                case MenuType.MyCustomer:
                    _activePath = "ic_blue_user";
                    _unactivePath = "ic_dark_user";
                    IsActive = false;
                    break;

                case MenuType.News:
                    _activePath = "news_active";
                    _unactivePath = "news";
                    // A null user gives null != Approved, so News starts active. Because of the
                    // IsActive setter, this also makes it SelectedItem and deactivates any earlier
                    // selection.
                    IsActive = DataModel.CurrentUser?.ProRequestStatus != ProRequestStatus.Approved;
                    break;

                case MenuType.Product:
                    _activePath = "product_active";
                    _unactivePath = "product";
                    IsActive = false;
                    break;

                case MenuType.Support:
                    _activePath = "support_active";
                    _unactivePath = "support";
                    IsActive = false;
                    break;

                case MenuType.Visit:
                    _activePath = "ic_appointment_active";
                    _unactivePath = "ic_appointment_inactive";
                    IsActive = false;
                    break;

                case MenuType.Report:
                    _activePath = "support_active";
                    _unactivePath = "support";
                    IsActive = false;
                    break;

                default:
                    _activePath = "settings_active";
                    _unactivePath = "settings";
                    IsActive = false;
                    break;
            }
        }

        protected override void OnItemClick()
        {
            if (_isClickLocked)
            {
                return;
            }

            // Published before any state changes or navigation, so subscribers receive the clicked
            // item first.
            Messenger.Publish(new MenuItemClickMessage(this));
            MasterViewModel.Instance.ShouldRemoveSearchFieldFocus = true;
            
            // The new top-level page starts with an empty back list.
            if (MasterViewModel.Instance.BackObjectList.Count > 0)
            {
                MasterViewModel.Instance.BackObjectList.Clear();
            }

            // Runs before navigation; the setter turns off the previous SelectedItem's icon.
            IsActive = true;
            switch (MenuType)
            {
                case MenuType.Customer:
                    // There are three branches. A SubAdmin goes to support questions and the
                    // unread badge is hidden. An approved user goes to pro customers. Anyone else,
                    // including a null user, gets the pro request page.
                    if (DataModel.CurrentUser?.Role is UserRole.SubAdmin)
                    {
                        NavigationService.Navigate<QuestionsSupporterViewModel>();
                        IsUnreadProNotificationIconShown = false;
                    }
                    else if (DataModel.CurrentUser?.ProRequestStatus == ProRequestStatus.Approved)
                    {
                        NavigationService.Navigate<ProCustomerViewModel>();
                    }
                    else
                    {
                        NavigationService.Navigate<CustomerProRequestViewModel>();
                    }
                    break;

                case MenuType.MyCustomer:
                    NavigationService.Navigate<MyCustomerListViewModel>();
                    break;

                case MenuType.News:
                    NavigationService.Navigate<NewsMainViewModel>();
                    // The search key is cleared only for News and Product.
                    MasterViewModel.Instance.SearchKey = null;
                    break;

                case MenuType.Product:
                    NavigationService.Navigate<ProductsMainViewModel>();
                    MasterViewModel.Instance.SearchKey = null;
                    break;

                case MenuType.Support:
                    NavigationService.Navigate<SupportMainViewModel>();
                    break;

                case MenuType.Visit:
                    NavigationService.Navigate<VisitMainViewModel>();
                    break;

                case MenuType.Report:
                    // The flag is reset before the report list opens.
                    DataModel.JumpFromReceivedReport = false;
                    NavigationService.Navigate<MyReportListViewModel>();
                    break;

                default:
                    NavigationService.Navigate<SettingsViewModel>();
                    break;
            }
            // This repeats what the IsActive setter already did; the menu is hidden only after
            // navigation has been requested.
            SelectedItem = this;
            MasterViewModel.Instance.IsMenuShown = false;
        }

        /// <summary>
        /// Evaluated on every read. The Customer title follows the same SubAdmin test as
        /// navigation, so a SubAdmin sees "Support".
        /// </summary>
        public string MenuTitle => MenuType switch
        {
            MenuType.Customer => DataModel.CurrentUser?.Role is UserRole.SubAdmin ? Strings["Support"] : Strings["CustomerTabTitle"],
            MenuType.News => Strings["News"],
            MenuType.MyCustomer => Strings["CustomerTabTitle"],
            MenuType.Product => Strings["Product"],
            MenuType.Support => Strings["KnowledgeText"],
            MenuType.Visit => Strings["Visit"],
            MenuType.Report => Strings["Report"],
            _ => Strings["Settings"],
        };

        public string IconPath
        {
            get => _iconPath;
            set
            {
                _iconPath = value;
                RaisePropertyChanged(() => IconPath);
            }
        }

        /// <summary>
        /// For example, clicking Product while News is selected stores true, sets News.IsActive to
        /// false, makes Product SelectedItem, and switches to "product_active". Setting false only
        /// swaps the icon and leaves SelectedItem unchanged.
        /// </summary>
        public bool IsActive
        {
            get => _isActive;
            set
            {
                _isActive = value;

                if (value)
                {
                    if (SelectedItem != null && SelectedItem != this)
                    {
                        // The recursive call passes false, so it never reaches the SelectedItem
                        // branch again.
                        SelectedItem.IsActive = false;
                    }

                    SelectedItem = this;
                }

                // The IconPath setter raises its own change notification before IsActive's.
                IconPath = value ? _activePath : _unactivePath;
                RaisePropertyChanged(() => IsActive);
            }
        }

        public bool IsUnreadProNotificationIconShown
        {
            get => _isUnreadProNotificationIconShown;
            set
            {
                _isUnreadProNotificationIconShown = value;
                RaisePropertyChanged(() => IsUnreadProNotificationIconShown);
            }
        }

        /// <summary>
        /// Held as a string and raised as given; nothing here parses it.
        /// </summary>
        public string ProNotificationAmount
        {
            get => _proNotificationAmount;
            set
            {
                _proNotificationAmount = value;
                RaisePropertyChanged(() => ProNotificationAmount);
            }
        }

        #endregion Functions
    }
}
