/*
 * Runs a popup where the user types a search term, gets matching customers from the customer
 * service, picks one and confirms it as the popup's result. Setting SearchCode starts a delayed
 * search. Each result becomes an item view model whose click handler fills the preview fields and
 * the shared response object. The Is...Shown flags switch the view between the input prompt, the
 * result list and the selected-customer preview. Prepare can replace the response object created
 * in the constructor, and OK returns it only after an item has been clicked.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvbeNex.Core.DataModels.Responses;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Models;
using MvvmCross.Plugin.Messenger;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupSelectCustomerViewModel : PopupViewModel<KeyValueCommonResponse, KeyValueCommonResponse>
    {
        public string Title => Strings["AddCustomerTitle"].ToUpper();

        /// <summary>
        /// Set only by OnItemClicked and never reset here; OnOkClickHandler checks it before
        /// returning a result.
        /// </summary>
        private bool _isSelectNewCus;
        /// <summary>
        /// Static, so all instances share it: each search cancels the previous source and then
        /// replaces it.
        /// </summary>
        private static CancellationTokenSource _cancellation = new CancellationTokenSource();
        private bool _shouldSearchCodes = true;
        private string _searchCode;
        private bool _shouldShowKeyboard;
        private string _nameCode;
        private string _customerCode;
        private string _addressValue;
        private string _phoneValue;
        private string _customerTypeVal;
        private readonly IMyCustomerService _myCustomerService;
        private KeyValueCommonResponse _customerResponse;
        /// <summary>
        /// Static copy of the service, overwritten by every constructed instance; SearchCodes calls
        /// through this field, not the instance field.
        /// </summary>
        private static IMyCustomerService _customerService;
        private bool _isCustomersListShown;
        private bool _isCustomerPreviewShown;
        private bool _isMessageInputShown;
        private bool _isCustomerTypeShown;
        private List<SelectCustomerItemViewModel> _selectCustomerItemViewModels;

        public string SearchCode
        {
            get => _searchCode;
            set
            {    
                SetProperty(ref _searchCode, value);
                // The search runs only when the trimmed text has at least two characters. For
                // example, " a " trims to "a", which has length 1, so the list is cleared and the
                // prompt is shown again.
                if(!string.IsNullOrWhiteSpace(value) && value.Trim().Length >= 2)
                {
                    SearchCodes();
                }else
                {
                    SelectCustomerItemViewModels = null;
                    IsMessageInputShown = true;
                    IsCustomerPreviewShown = false;
                }
            }
        }

        public bool ShouldShowKeyboard
        {
            get => _shouldShowKeyboard;
            set
            {
                _shouldShowKeyboard = value;
                RaisePropertyChanged(() => ShouldShowKeyboard);
            }
        }

        public string NameCode
        {
            get => _nameCode;
            set
            {
                _nameCode = value;
                RaisePropertyChanged(() => NameCode);
            }
        }

        public string CustomerCode
        {
            get => _customerCode;
            set
            {
                _customerCode = value;
                RaisePropertyChanged(() => CustomerCode);
            }
        }

        public string AddressValue
        {
            get => _addressValue;
            set
            {
                _addressValue = value;
                RaisePropertyChanged(() => AddressValue);
            }
        }

        public string PhoneValue
        {
            get => _phoneValue;
            set
            {
                _phoneValue = value;
                RaisePropertyChanged(() => PhoneValue);
            }
        }

        public string CustomerTypeVal
        {
            get => _customerTypeVal;
            set
            {
                _customerTypeVal = value;
                RaisePropertyChanged(() => CustomerTypeVal);
            }
        }

        public string AddressText => Strings["Address"] + ":";
        public string PhoneText => Strings["Phone"] + ":";
        public string CustomerTypeText => Strings["CustomerType"] + ":";

        public bool IsCustomersListShown
        {
            get => _isCustomersListShown;
            set => SetProperty(ref _isCustomersListShown, value);
        }

        public bool IsCustomerPreviewShown
        {
            get => _isCustomerPreviewShown;
            set => SetProperty(ref _isCustomerPreviewShown, value);
        }

        public bool IsMessageInputShown
        {
            get => _isMessageInputShown;
            set => SetProperty(ref _isMessageInputShown, value);
        }

        public bool IsCustomerTypeShown
        {
            get => _isCustomerTypeShown;
            set => SetProperty(ref _isCustomerTypeShown, value);
        }

        public List<SelectCustomerItemViewModel> SelectCustomerItemViewModels
        {
            get => _selectCustomerItemViewModels;
            set
            {
                SetProperty(ref _selectCustomerItemViewModels, value);
                // The list shows only for a non-null, non-empty result. An empty or null result
                // hides the list but leaves the prompt and preview flags as they were.
                IsCustomersListShown = value != null && value.Any();
                if (IsCustomersListShown)
                {
                    IsCustomerPreviewShown = false;
                    IsMessageInputShown = false;
                }
            }
        }

        public PopupSelectCustomerViewModel(IMyCustomerService myCustomerService)
        {
            _myCustomerService = myCustomerService;
            _customerService = myCustomerService;
            IsCustomerPreviewShown = false;
            IsCustomersListShown = false;
            _customerResponse = new KeyValueCommonResponse();
            IsMessageInputShown = true;
        }

        protected override void UnRegisterEvent()
        {
        }

        protected override void OnOkClickHandler()
        {
            // Without a clicked customer the popup stays open and shows a message instead of
            // returning a result.
            if (!_isSelectNewCus)
            {
                ChildMasterViewModel.ShowMessage(Strings["PleaseInputCustomer"]);
            }
            else
            {
                SetResult(_customerResponse);
                base.OnOkClickHandler();
            }
        }

        private async void SearchCodes()
        {
            try
            {
                // Cancels a search that is still waiting or running, so only the newest
                // keystroke's search applies its results.
                _cancellation.Cancel();
            }
            catch (System.ObjectDisposedException)
            {
                // the source was disposed
            }

            // The new source is stored in the static field and disposed when this method exits. A
            // later Cancel on it throws ObjectDisposedException, which the catch above ignores.
            using (_cancellation = new CancellationTokenSource())
            {
                try
                {
                    var token = _cancellation.Token;
                    // This delay acts as a debounce: if another keystroke cancels the token during
                    // it, TaskCanceledException ends this search before the service is called.
                    await Task.Delay(System.TimeSpan.FromSeconds(ConstVariables.WaitingTimeBeforSearch), token);
                    MasterViewModel.Instance.ShowIndicatorWithoutHideKeyboard();
                    // Store rows without visits are filtered out only when the response object
                    // given to Prepare has JumFromReceivedReport set.
                    var hideNoVisitStore = false;
                    if (_customerResponse.JumFromReceivedReport)
                    {
                        hideNoVisitStore = true;   
                    }
                    // The token is not passed to the service call, so a cancel during the call
                    // does not stop it and is caught by the check below.
                    var customers = await _customerService.SearchCustomers(SearchCode, hideNoVisitStore);
                    MasterViewModel.Instance.HideIndicatorWithoutHideKeyboard();
                    // This runs after the indicator is hidden, so a stale result is dropped
                    // without leaving the indicator visible.
                    if (token.IsCancellationRequested)
                    {
                        return;
                    }
                    // A null service result sets the list to null, which hides it. Each customer
                    // is copied into a ShortCustomer and given OnItemClicked as its click
                    // callback.
                    SelectCustomerItemViewModels = customers?.Select(k => new SelectCustomerItemViewModel(
                        new ShortCustomer
                        {
                            Address = k.Address,
                            CustomerCodes = k.CustomerCodes,
                            CustomerName = k.CustomerName,
                            Id = k.Id,
                            Phone = k.Phone,
                            CustomerCode = k.CustomerCode,
                            CustomerType = k.CustomerType,
                            CustomerTypeDisplay = k.CustomerTypeDisplay
                        }
                        , OnItemClicked)).ToList();
                }
                catch (TaskCanceledException)
                {
                    // the search didnt finish because new search started, no need to log this
                }
            }
        }

        /// <summary>
        /// Fills the preview fields and writes the Id, name and code into _customerResponse, the
        /// object OK passes to SetResult.
        /// </summary>
        private void OnItemClicked(ShortCustomer customer)
        {
            _isSelectNewCus = true;
            ChildMasterViewModel.ShouldHideKeyboard = true;
            // For a customer named "Ann" with codes "A1", the display text is "Ann - A1".
            NameCode = $"{customer.CustomerName} - {customer.CustomerCodes}";
            AddressValue = customer.Address;
            PhoneValue = customer.Phone;
            IsCustomerPreviewShown = true;
            // Set after the preview flag so the list always hides once a customer is chosen.
            IsCustomersListShown = !IsCustomerPreviewShown;
            CustomerTypeVal = customer.CustomerTypeDisplay;
            CustomerCode = customer.CustomerCode;
            _customerResponse.Key = customer.Id.ToString();
            _customerResponse.Value = customer.CustomerName;
            _customerResponse.CustomerCode = CustomerCode;
        }

        public override void Prepare(KeyValueCommonResponse parameter)
        {
            // Replaces the empty response built in the constructor, so a later selection writes
            // into the caller's object.
            _customerResponse = parameter;
        }
    }
}
