/*
 * Wraps one e-invoice record for display in a list and opens the invoice's link in the platform
 * web browser when the row is tapped. Every displayed value is read from the wrapped record on
 * each access, and the date and order labels are prefixed with localized text.
 */
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;

using MvvmCross;
using MvvmCross.Plugin.WebBrowser;
using MvvmCross.ViewModels;

namespace EvbeNex.Core.ViewModels.Items
{
    public class EInvoiceItemViewModel : BaseItemViewModel
    {
        private readonly EInvoiceDto _eInvoice;

        public string InvoiceNumber => _eInvoice.InvoiceNumber;
        /// <summary>
        /// The date is formatted day first with slashes, so an invoice issued on the 5th day of the
        /// 3rd month of 2023 shows as "CreatedDate-text: 05/03/2023".
        /// </summary>
        public string IssueDate => $"{Strings["CreatedDate"]}: {_eInvoice.IssuedDate:dd/MM/yyyy}";
        /// <summary>
        /// Returns an empty string rather than a bare "Order:" label when the invoice has no sales
        /// order id, so the view can show nothing.
        /// </summary>
        public string SalesOrderId => !string.IsNullOrEmpty(_eInvoice.SalesOrderId) ? $"{Strings["Order"]}: {_eInvoice.SalesOrderId}" : string.Empty;
        public string Link => _eInvoice.Link;
        public EInvoiceStatus Status => _eInvoice.Status;
        public string ViewNow { get { return Strings["ViewNow"]; } }
        public EInvoiceItemViewModel(EInvoiceDto eInvoice)
        {
            _eInvoice = eInvoice;
        }
        protected override void OnItemClick()
        {
            ViewEInvoiceInWebBrowser();
        }

        private void ViewEInvoiceInWebBrowser()
        {
            // The browser task is looked up in the MvvmCross IoC container at click time rather
            // than held in a field, so it must be registered before the first tap.
            Mvx.IoCProvider.Resolve<IMvxWebBrowserTask>().ShowWebPage(Link);
        }
    }
}
