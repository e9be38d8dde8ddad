/*
 * A row for one e-invoice of an order. It copies the number, link and status from the EInvoiceDto,
 * and when tapped it opens the link in the device browser.
 */
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using MvvmCross;
using MvvmCross.Plugin.WebBrowser;

namespace EvbeNex.Core.ViewModels.Items
{
    public class OrderSubDetailsEInvoiceItemViewModel : BaseItemViewModel
    {
        #region Properties

        private string _invoiceNumber;

        public string InvoiceNumber
        {
            get => _invoiceNumber;
            set => SetProperty(ref _invoiceNumber, value);
        }

        private string _link;

        public string Link
        {
            get => _link;
            set => SetProperty(ref _link, value);
        }

        private EInvoiceStatus _status;

        public EInvoiceStatus Status
        {
            get => _status;
            set => SetProperty(ref _status, value);
        }

        #endregion Properties

        #region Functions

        public OrderSubDetailsEInvoiceItemViewModel(EInvoiceDto eInvoice)
        {
            InvoiceNumber = eInvoice.InvoiceNumber;
            Link = eInvoice.Link;
            Status = eInvoice.Status;
        }

        /// <summary>
        /// The browser task is resolved from the MvvmCross IoC container on each tap.
        /// </summary>
        protected override void OnItemClick()
        {
            var browserTask = Mvx.IoCProvider.Resolve<IMvxWebBrowserTask>();
            browserTask.ShowWebPage(Link);
        }

        #endregion Functions
    }
}
