/*
 * Lets the user find a product code by typing, then loads the picked code into the order popup.
 * Each qualifying edit of SearchCode restarts a 300 ms timer, and only when typing pauses does
 * SearchCodes query the service for the customer code chosen in Prepare. Results become clickable
 * items. Clicking one writes its code back into the search box without starting another search and
 * passes it to InitProductCodeContent. Responses that arrive after the text has changed are
 * dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using System.Windows.Input;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Models;
using EvbeNex.Core.Services;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupOrderProductViewModel : BasePopupOrderViewModel
    {
        private readonly IProductCodeService _productCodeService;
        private readonly Timer _timer;
        private const int ContinuousTypingInterval = 300;
        /// <summary>
        /// OnItemClicked clears this flag so that its own write to SearchCode skips the search; the
        /// setter sets it back to true straight away.
        /// </summary>
        private bool _shouldSearchCodes = true;

        private Guid _selectedCustomerCodeId;

        private string _searchCode;
        private bool _shouldShowKeyboard;
        private bool _isProductCodesShown;
        private bool _isIconClearShown;
        private List<ProductCodeItemViewModel> _productCodeItemViewModels;

        public string SearchCode
        {
            get => _searchCode;
            set
            {
                SetProperty(ref _searchCode, value);
                IsIconClearShown = !string.IsNullOrEmpty(value);

                if (_shouldSearchCodes)
                {
                    // A search needs at least two non-blank characters after trimming; for example
                    // " a " trims to one character and clears the list instead. Stop followed by
                    // Start restarts the interval, so typing "ab" then "abc" within 300 ms yields
                    // a single search for "abc".
                    if (!string.IsNullOrWhiteSpace(value) && value.Trim().Length >= 2)
                    {
                        _timer.Stop();
                        _timer.Start();
                    }
                    else
                    {
                        ProductCodeItemViewModels = null;
                    }
                }
                else
                {
                    _shouldSearchCodes = true;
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

        public bool IsProductCodesShown
        {
            get => _isProductCodesShown;
            set => SetProperty(ref _isProductCodesShown, value);
        }

        public bool IsIconClearShown
        {
            get => _isIconClearShown;
            set => SetProperty(ref _isIconClearShown, value);
        }

        public List<ProductCodeItemViewModel> ProductCodeItemViewModels
        {
            get => _productCodeItemViewModels;
            set
            {
                SetProperty(ref _productCodeItemViewModels, value);
                // The list counts as shown only when it holds at least one item, so an empty
                // result hides it.
                IsProductCodesShown = value != null && value.Any();
            }
        }

        private ICommand _clearSearchBoxCommand;
        public ICommand ClearSearchBoxCommand => _clearSearchBoxCommand ?? (_clearSearchBoxCommand = new MvxLockedButtonCommand(OnSearchBoxCleared));

        public PopupOrderProductViewModel(IProductCodeService productCodeService)
        {
            _productCodeService = productCodeService;

            _timer = new Timer
            {
                Interval = ContinuousTypingInterval,
            };

            _timer.Elapsed += OnElapsed;
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread and auto-resets by default.
        /// Stopping it first keeps it from firing again while no typing happens.
        /// </summary>
        private void OnElapsed(object sender, ElapsedEventArgs e)
        {
            _timer.Stop();
            SearchCodes();
        }

        private async void SearchCodes()
        {
            string executedSearchCode = SearchCode;
            var productCodeDtos = await _productCodeService.SearchProductCode(executedSearchCode, _selectedCustomerCodeId);

            ShouldShowKeyboard = true;

            // Reading SearchCode again after the await shows whether the user kept typing. A stale
            // response is discarded so it cannot overwrite results for newer text.
            if (executedSearchCode != SearchCode)
            {
                return;
            }

            ProductCodeItemViewModels = productCodeDtos?.Select(k => new ProductCodeItemViewModel(new OrderedProduct
            {
                ProductCode = k
            }, OnItemClicked)).ToList();
        }

        /// <summary>
        /// Order matters here. _shouldSearchCodes must be false before SearchCode is assigned, or
        /// the setter would start a new search for the chosen code.
        /// </summary>
        private void OnItemClicked(OrderedProduct orderedProduct)
        {
            ChildMasterViewModel.ShouldHideKeyboard = true;
            IsProductCodesShown = false;
            _shouldSearchCodes = false;
            SearchCode = orderedProduct.ProductCode.Code;
            InitProductCodeContent(orderedProduct);
        }

        private void OnSearchBoxCleared()
        {
            SearchCode = null;
        }

        public override void Prepare(OrderPopupModel orderPopupModel)
        {
            base.Prepare(orderPopupModel);
            _selectedCustomerCodeId = orderPopupModel.SelectedCustomerCodeId;
        }
    }
}
