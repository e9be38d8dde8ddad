/*
 * Contract for the shell view model shared across screens, extending IUtilityViewModel with title
 * bar, search box, side and bottom menu, badge and language state. Views bind to its label
 * strings, visibility flags and commands, while two stacks of IMvxViewModel hold view model
 * history: one named for going back and one for completing an order. Most display flags are
 * settable, so other code can switch parts of the chrome on and off directly.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Input;
using EvbeNex.Core.Enums;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Models;
using MvvmCross.Commands;

namespace EvbeNex.Core.ViewModels.Base
{
    public interface IMasterViewModel : IUtilityViewModel
    {
        /// <summary>
        /// Both stacks are settable, so callers can swap in a whole new history instead of only
        /// pushing onto the existing one.
        /// </summary>
        Stack<MvvmCross.ViewModels.IMvxViewModel> BackObjectList { get; set; }
        /// <summary>
        /// A second history kept apart from BackObjectList, matching by name the push and pop
        /// methods at the end of this interface.
        /// </summary>
        Stack<MvvmCross.ViewModels.IMvxViewModel> RecentStackOfCompletingOrder { get; set; }
        /// <summary>
        /// The label strings from here down to English are get-only, so bindings can read them but
        /// nothing can assign them through this interface.
        /// </summary>
        string FullName { get; }
        string ProfileText { get; }
        string MyOrder { get; }
        string Cart { get; }
        string Rating { get; }
        string Video { get; }
        string AppInfo { get; }
        string Hotline { get; }
        string TermOfUse { get; }
        string Vietnamese { get; }
        string English { get; }

        string Title { get; set; }
        bool IsMenuShown { get; set; }
        MenuIcon LeftIconType { get; set; }
        bool IsUnReadOrderIconShown { get; set; }
        bool IsSearchShown { get; set; }
        InputType SearchInputType { get; set; }
        SearchBoxIconType SearchBoxIconType { get; set; }
        bool IsBottomMenuShown { get; set; }
        bool ShouldRemoveSearchFieldFocus { get; set; }
        bool IsTitleBarHidden { get; set; }
        bool IsUnreadAnswerIconShown { get; set; }
        bool IsCartIconShown { get; set; }
        bool IsAddVisitIconShown { get; set; }
        bool IsAddCustomerIconShown { get; set; }
        bool IsNumberOfOrderedProductShown { get; set; }
        bool IsCancelSearchShown { get; set; }
        bool IsTruckIconSearchAreaShown { get; set; }
        bool IsBadgeOfTruckIconSearchAreaShown { get; set; }
        /// <summary>
        /// Plain settable counts, kept separate from the IsUnreadAnswerIconShown and
        /// IsNumberOfOrderedProductShown flags, which are set on their own.
        /// </summary>
        int UnreadAnswerAmount { get; set; }
        int NumberOfOrderedProduct { get; set; }
        List<MenuItemViewModel> MenuItemViewModels { get; set; }
        string CurrentFileUrl { get; set; }
        string SearchHint { get; set; }
        string SearchKey { get; set; }
        /// <summary>
        /// These two typed commands take a string and a NotificationInfoDto, unlike the
        /// parameterless ICommand members that follow.
        /// </summary>
        MvxCommand<string> UniversalLinkClickHandler { get; }
        MvxCommand<NotificationInfoDto> RemoteNotificationClickHandler { get; }
        ICommand LeftIconClickCommand { get; }
        ICommand NotificationProCommand { get; }
        ICommand OpenOrderViewCommand { get; }
        ICommand OpenCreateVisitViewCommand { get; }
        ICommand OpenCreateCustomerViewCommand { get; }
        ICommand ShowInititalViewCommand { get; }
        /// <summary>
        /// Takes a bool argument, whereas the other search commands are plain ICommand members with
        /// no typed parameter.
        /// </summary>
        MvxCommand<bool> FocusSearchCommand { get; }
        ICommand TriggerSearchCommand { get; }
        ICommand SearchBoxIconClickCommand { get; }
        ICommand CancelSearchCommand { get; }
        MvxCommand RatingClickCommand { get; }
        MvxCommand VideoClickCommand { get; }
        MvxCommand MyOrderClickCommand { get; }
        MvxCommand OrderClickCommand { get; }
        MvxCommand AppInfoClickCommand { get; }
        MvxCommand AccountInfoClickCommand { get; }
        MvxCommand TermOfUseClickCommand { get; }
        MvxCommand VnClickCommand { get; }
        MvxCommand EnClickCommand { get; }

        bool IsProCustomer { get; set; } 
        bool IsAllowOrderShown { get; set; } 
        /// <summary>
        /// System.Drawing.Color values, one per language button, declared beside the
        /// IsVietnameseClicked flag.
        /// </summary>
        Color EnButtonBgColor { get; set; }
        Color VnButtonBgColor { get; set; }
        string HotlineNumber { get; set; }
        bool IsVietnameseClicked { get; set; }
        ObservableCollection<CategoryLeftMenuItemViewModel> CategoryLeftMenuItemViewModels { get; set; }
    /// <summary>
    /// Returns void, unlike IPromotionService.GetUnreadTopic, so callers cannot await the unread
    /// result.
    /// </summary>
    void GetUnreadPromotion();
        void OnActive();
        /// <summary>
        /// isKey is optional and true by default, so callers only pass it when they want it false.
        /// </summary>
        void UpdateTitle(string text, bool isKey = true);
        void ViewAppeared();
        /// <summary>
        /// Push and pop both take the view model as an argument, and pop returns void, so it hands
        /// nothing back to the caller.
        /// </summary>
        void PushViewModelToRecentStackOfCompletingOrder(MvvmCross.ViewModels.IMvxViewModel viewmodel);

        void PopViewModelFromRecentStackOfCompletingOrder(MvvmCross.ViewModels.IMvxViewModel viewmodel);
    }
}
