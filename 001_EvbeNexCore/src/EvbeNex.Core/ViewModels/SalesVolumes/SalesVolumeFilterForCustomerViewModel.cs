/*
 * Before the shared customer-code filter popup runs, fetches the signed-in user's customer codes,
 * archived ones included, shows the busy indicator during the call, and stores the codes in the
 * popup model.
 */
using System;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.SalesVolumes
{
    public class SalesVolumeFilterForCustomerViewModel : SalesVolumeFilterBaseViewModel
    {
        private readonly ICustomerCodeService _customerCodeService;

        public SalesVolumeFilterForCustomerViewModel(ICustomerCodeService customerCodeService)
        {
            _customerCodeService = customerCodeService;
        }

        protected override async void OnFilterByCustomerCodeCommand()
        {
            ChildMasterViewModel.ShowIndicator();
            var customerCode = await _customerCodeService.GetCustomerCodesOfUserIncludingArchival();
            ChildMasterViewModel.HideIndicator();
            _customerCodePopupModel.CustomerCodes = customerCode;
            // This runs after the codes are stored, so the inherited handler works with the list
            // just fetched.
            base.OnFilterByCustomerCodeCommand();
        }
    }
}
