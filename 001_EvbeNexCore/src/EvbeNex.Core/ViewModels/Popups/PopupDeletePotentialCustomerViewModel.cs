/*
 * Deletes the potential customer whose id Prepare received once OK is pressed. It then shows a
 * success or failure message and sets whether the deletion worked as the result. Only
 * DeleteCustomerStatus.Success counts as deleted.
 */
using System;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Core.ViewModels.Popups
{
    /// <summary>
    /// Asks to confirm the deletion of a potential customer and deletes it; returns true when it was deleted
    /// </summary>
    public class PopupDeletePotentialCustomerViewModel : PopupViewModel<Guid, bool>
    {
        private readonly IMyCustomerService _myCustomerService;
        private Guid _customerId;

        public string Title => Strings["DeleteCustomerTitle"].ToUpper();

        public string Content => Strings["DeleteCustomerContent"];

        public PopupDeletePotentialCustomerViewModel(IMyCustomerService myCustomerService)
        {
            _myCustomerService = myCustomerService;
        }

        public override void Prepare(Guid customerId)
        {
            _customerId = customerId;
        }

        protected override async void OnOkClickHandler()
        {
            ChildMasterViewModel.ShowIndicator();
            var status = await _myCustomerService.DeletePotentialCustomer(_customerId);
            ChildMasterViewModel.HideIndicator();

            // Any status other than Success shows DeleteCustomerFail and gives false. The result
            // is set and the base OK handling runs in both cases.
            var isDeleted = status == DeleteCustomerStatus.Success;
            ChildMasterViewModel.ShowMessage(Strings[isDeleted ? "DeleteCustomerSuccess" : "DeleteCustomerFail"]);
            SetResult(isDeleted);
            base.OnOkClickHandler();
        }

        protected override void UnRegisterEvent()
        {
        }
    }
}
