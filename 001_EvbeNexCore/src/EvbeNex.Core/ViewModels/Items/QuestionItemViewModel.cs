/*
 * Presents one support request as a list row. The row shows a product label, the request content
 * and its creation time, plus a status text and color that depend on both the request status and
 * whether the current user is a sub-admin. A click runs an optional callback first and then opens
 * either the supporter or the user details screen for the same request.
 */
using System;
using EvbeNex.Core.Constants;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Customs.Interface;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Support;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using I18NPortable;
using MvvmCross.Plugin.Color;

namespace EvbeNex.Core.ViewModels.Items
{
    public class QuestionItemViewModel : BaseItemViewModel
    {
        private SupportRequest _supportRequest;
        private Action _action;

        public QuestionItemViewModel(SupportRequest supportRequest, Action action = null)
        {
            _supportRequest = supportRequest;
            _action = action;
        }
        
        protected override void OnItemClick()
        {
            // Clicks are ignored while the main menu is open, and the callback does not run then
            // either.
            if (MasterViewModel.Instance.IsMenuShown) return;

            _action?.Invoke();

            // Sub-admins get the supporter details view; every other role gets the user details
            // view.
            if (DataModel.CurrentUser.Role == UserRole.SubAdmin)
            {
                this.NavigationService.Navigate<QuestionDetailsSupporterViewModel, SupportRequest>(_supportRequest);
                return;
            }
            
            this.NavigationService.Navigate<QuestionDetailsUserViewModel, SupportRequest>(_supportRequest);
        }


        /// <summary>
        /// Gets the product name and question content
        /// </summary>
        public string Product
        {
            get
            {
                // A null or empty product name is shown as the localized "none" text after the
                // product label.
                var productName = string.IsNullOrEmpty(_supportRequest.ProductName)
                    ? Strings[LanguageKeys.None]
                    : _supportRequest.ProductName;

                return $"{Strings[LanguageKeys.Product]}: {productName}";
            }
        }

        public string Content =>_supportRequest.Content;

        /// <summary>
        /// Despite its name, this reads the creation time, formatted as day/month/year, then three
        /// spaces, then 24-hour time.
        /// </summary>
        public string UpdatedTime =>  _supportRequest.CreatedTime.ToString("dd/MM/yyyy   HH:mm");
        
        public SupportStatus Status => _supportRequest.Status;
        
        /// <summary>
        /// A new request reads as sent to its author and as new to a sub-admin. A received request
        /// maps to its filter label, and every other status reads as answered. StatusColor follows
        /// the same cases.
        /// </summary>
        public string StatusText => _supportRequest.Status switch {
            SupportStatus.New => DataModel.CurrentUser.Role != UserRole.SubAdmin ? Strings[LanguageKeys.Sent] : Strings[LanguageKeys.New],
            SupportStatus.Received => Strings[LanguageKeys.FilterReceived],
            _ => Strings[LanguageKeys.FilterAnswered]
        };
        
        public System.Drawing.Color StatusColor => _supportRequest.Status switch
        {
            SupportStatus.New => DataModel.CurrentUser.Role != UserRole.SubAdmin ? ColorHelper.DarkGray : ColorHelper.Red,
            SupportStatus.Received => ColorHelper.Orange,
            _ => ColorHelper.MainBlue
        };
    }
}
