/*
 * Shows a popup list of the current sales staff's customers, headed by an "All" entry, and returns
 * the customer chosen when OK is pressed. Prepare starts InitData, which builds one item per
 * customer, marks the one matching the incoming customer, and subscribes each item's Clicked
 * event. OnCustomerInfoItemClicked keeps at most one other item selected, and UnRegisterEvent
 * detaches those same handlers. OnOkClickHandler reads the selected item and passes its value as
 * the popup result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupFilterByCustomerInfoViewModel : PopupViewModel<BaseCustomerInfoDto, BaseCustomerInfoDto>
    {
        private List<CustomerInfoItemViewModel> _customerInfoItemViewModel;
        private readonly IMyCustomerService _myCustomerService;

        /// <summary>
        /// Holds the customer passed to Prepare, then is overwritten on OK with the chosen value,
        /// or null if nothing is selected.
        /// </summary>
        private BaseCustomerInfoDto _selectedCustomerInfo;
      
        public string PopupTitle => Strings["SelectCustomerInfo"].ToUpper();

        public List<CustomerInfoItemViewModel> CustomerInfoItemViewModels
        {
            get => _customerInfoItemViewModel;
            set => SetProperty(ref _customerInfoItemViewModel, value);
        }

        public PopupFilterByCustomerInfoViewModel(IMyCustomerService myCustomerService)
        {
            _myCustomerService = myCustomerService;
        }

        /// <summary>
        /// Any failure while loading is swallowed and only hides the busy indicator, so the list
        /// stays unset instead of the popup failing.
        /// </summary>
        public override async void Prepare(BaseCustomerInfoDto customerInfo)
        {
            try
            {
                await InitData(customerInfo);
            }
            catch (Exception)
            {
                MasterViewModel.Instance.HideIndicator();
            }
        }

        private async Task InitData(BaseCustomerInfoDto customerInfo)
        {
            _selectedCustomerInfo = customerInfo;

            // Guid.Empty is the "All" entry's id, so passing a customer whose Id is Guid.Empty
            // preselects "All", while passing null preselects nothing.
            var allCustomerInfoDto = new BaseCustomerInfoDto
            {
                Id = Guid.Empty,
                CustomerCode = Strings["All"]
            };

            var allCustomerInfoItem = new CustomerInfoItemViewModel(allCustomerInfoDto.CustomerCode,
                                                                    allCustomerInfoDto,
                                                                    _selectedCustomerInfo != null &&
                                                                    allCustomerInfoDto.Id == _selectedCustomerInfo.Id);
            allCustomerInfoItem.Clicked += OnCustomerInfoItemClicked;

            var customerInfoViewModelItems = new List<CustomerInfoItemViewModel>
            {
                allCustomerInfoItem
            };

            MasterViewModel.Instance.ShowIndicator();

            foreach (var item in await _myCustomerService.GetAllCustomersOfCurrentSalesStaff())
            {
                var itemCustomerInfo = new CustomerInfoItemViewModel(item.CustomerCode,
                                                                      item,
                                                                     _selectedCustomerInfo != null &&
                                                                     item.Id == _selectedCustomerInfo.Id);
                itemCustomerInfo.Clicked += OnCustomerInfoItemClicked;
                customerInfoViewModelItems.Add(itemCustomerInfo);
            }            
            // The list is assigned once, after every item is built, so bindings get the complete
            // list in one assignment.
            CustomerInfoItemViewModels = customerInfoViewModelItems;
            MasterViewModel.Instance.HideIndicator();
        }

        protected override void UnRegisterEvent()
        {
            foreach (var item in CustomerInfoItemViewModels)
            {
                item.Clicked -= OnCustomerInfoItemClicked;
            }
        }

        private void OnCustomerInfoItemClicked(object sender, bool e)
        {
            var newSelectedItem = (CustomerInfoItemViewModel)sender;
            if (newSelectedItem == null)
                return;


            // Matching by Id rather than by reference: if A is selected and B is clicked, A is
            // deselected; clicking the already selected item finds no other and changes nothing.
            var currentSelectedItem = CustomerInfoItemViewModels.FirstOrDefault(i => i.IsSelected && i.Value.Id != newSelectedItem.Value.Id);
            if (currentSelectedItem == null)
                return;
            currentSelectedItem.IsSelected = false;


        }




        protected override void OnOkClickHandler()
        {
            // Takes the first selected item; with none selected the result is null.
            var selectedItem = CustomerInfoItemViewModels?.FirstOrDefault(c => c.IsSelected);
            _selectedCustomerInfo = selectedItem?.Value;
            SetResult(_selectedCustomerInfo);
            base.OnOkClickHandler();
        }
    }
}
