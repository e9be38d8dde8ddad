/*
 * Drives the sales-volume, my-customers and customer-detail screens through scripted Phone steps,
 * then calls the server's HTTP API directly to check its role and ownership rules. Two helpers
 * open the starting screens: SalesStaffOnMyCustomers logs a sales account in and opens its first
 * bottom tab, and CustomersSalesVolume opens a customer's first tab and clicks whichever card is
 * the sales-volume item. Most checks read counts and values from the screen on top after each
 * step. The last two tests reuse the access token the app stored in IDataModel at log-in, so they
 * only work after a Phone has logged in.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.ViewModels.CustomerPro;
using EvbeNex.Core.ViewModels.CustomerPro.Items;
using EvbeNex.Core.ViewModels.MyCustomer;
using EvbeNex.Core.ViewModels.Orders;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Core.ViewModels.SalesVolumes;
using EvbeNex.Core.ViewModels.Visits;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Enums.SalesVolumes;
using MvvmCross;
using Plugin.Share;
using Xunit;

namespace EvbeNex.Tests
{
    public class CustomerJobsTests
    {
        /// <summary>
        /// The period label the volume screens show for the current year, built from today's date
        /// so the checks follow the clock.
        /// </summary>
        private static readonly string ThisYear = "YEAR " + DateTime.Today.Year;

        /// <summary>
        /// Menu item 0 of the sales account opens MyCustomerListViewModel; another staff username
        /// can be passed, sharing the same password.
        /// </summary>
        private static Phone SalesStaffOnMyCustomers(string username = "vnsales")
            => new Phone().LogIn(username, "Sales123").Play("on MasterViewModel run MenuItemViewModels[0].ItemClickCommand");

        /// <summary>
        /// For a customer, menu item 0 opens ProCustomerViewModel, whose cards are of mixed item
        /// types.
        /// </summary>
        private static SalesVolumeForCustomerViewModel CustomersSalesVolume(Phone phone)
        {
            phone.Play("on MasterViewModel run MenuItemViewModels[0].ItemClickCommand");
            // The card's position is looked up rather than assumed, so the command below clicks
            // the SalesVolumeItemViewModel wherever it sits.
            var card = ((ProCustomerViewModel)phone.Top).ProCustomerItemViewModels.ToList().FindIndex(x => x is SalesVolumeItemViewModel);
            phone.Play($"run ProCustomerItemViewModels[{card}].ItemClickCommand");
            return (SalesVolumeForCustomerViewModel)phone.Top;
        }

        #region sales volumes

        [Fact]
        public void D17_CustomerSeesThisYearsVolumeByMonthAndDrillsIntoACustomerCode()
        {
            using var phone = new Phone().LogIn("vncustomer", "Customer123");
            var volume = CustomersSalesVolume(phone);
            // With no filter the screen shows this year by month, hence 12 chart values.
            Assert.Equal(ThisYear, volume.Time);
            Assert.Equal("BY MONTH", volume.DisplayType);
            Assert.Equal(12, volume.ChartData.Values.Count);
            // The names are sorted before comparing, so the check does not depend on the screen's
            // order.
            Assert.Equal(new[] { "VN1000001", "VN1000009" }, volume.CustomerCodeItemViewModels.Select(x => x.Name).OrderBy(x => x));
            Assert.Equal(2, volume.ProductCategoryItemViewModels.Count);

            // The item is captured before the click so its name and quantity can be compared with
            // the drilled screen.
            var code = volume.CustomerCodeItemViewModels[1];
            phone.Play("run CustomerCodeItemViewModels[1].ItemClickCommand");
            var drilled = (SalesVolumeForCustomerViewModel)phone.Top;
            // Drilling opens a new screen narrowed to one code; its total equals that code's
            // quantity and its code list holds only that code.
            Assert.NotSame(volume, drilled);
            Assert.Equal(code.Name, drilled.CustomerCode);
            Assert.Equal(code.Quantity, drilled.TotalSalesVolumesQuantity);
            Assert.Equal(code.Name, Assert.Single(drilled.CustomerCodeItemViewModels).Name);
        }

        [Fact]
        public void D18_SalesStaffSeesHisCustomersVolumeAndDrillsIntoACustomer()
        {
            // GotoSalesVolumeCommand opens the staff's volume screen and CustomerInfoClickCommand
            // expands its customer list.
            using var phone = SalesStaffOnMyCustomers().Play("run GotoSalesVolumeCommand", "run CustomerInfoClickCommand");
            var volume = (SalesVolumeForSalesViewModel)phone.Top;
            Assert.Equal(ThisYear, volume.Time);
            Assert.True(volume.IsExpandCustomerInfoList);
            // For vnsales this year's data gives 8 customer rows and 9 customer code rows.
            Assert.Equal(8, volume.CustomerInfoItemViewModels.Count);
            Assert.Equal(9, volume.CustomerCodeItemViewModels.Count);

            var customer = volume.CustomerInfoItemViewModels[0];
            phone.Play("run CustomerInfoItemViewModels[0].ItemClickCommand");
            var drilled = (SalesVolumeForSalesViewModel)phone.Top;
            // The drilled screen is filtered by the picked customer, whose row name becomes its
            // CustomerCDNCode.
            Assert.Equal(customer.Name, drilled.CustomerCDNCode);
            Assert.Equal(customer.Quantity, drilled.TotalSalesVolumesQuantity);
        }

        [Fact]
        public void D19_SalesStaffFiltersByQuarterCustomerAndCustomerCode()
        {
            // Picking a customer code before a customer is refused with a toast, and the filter
            // stays open.
            using var phone = SalesStaffOnMyCustomers().Play("run GotoSalesVolumeCommand", "run FilterCommand", "run FilterByCustomerCodeCommand");
            Assert.True(phone.Saw("toast: Please enter the customer information"));
            Assert.IsType<SalesVolumeFilterForSalesViewModel>(phone.Top);

            // Each popup choice is confirmed with OK: the second display type, the second
            // customer, then the second of that customer's codes, before applying.
            phone.Play("run DisplayTypeCommand", "run DisplayTypeItemViewModels[1].ItemClickCommand", "run OkClickCommand",
                "run FilterByCustomerInfoCommand", "run CustomerInfoItemViewModels[1].ItemClickCommand", "run OkClickCommand",
                "run FilterByCustomerCodeCommand", "run CustomerCodeItemViewModels[1].ItemClickCommand", "run OkClickCommand",
                "run ApplyFilterCommand");
            var volume = (SalesVolumeForSalesViewModel)phone.Top;
            Assert.Equal("BY QUARTER", volume.DisplayType);
            // By quarter gives 4 chart values instead of 12.
            Assert.Equal(4, volume.ChartData.Values.Count);
            Assert.Equal("CDN0001", volume.CustomerCDNCode);
            Assert.Equal("VN1000001", volume.CustomerCode);
            Assert.Equal(2, volume.FilterAmount);
            Assert.Equal("VN1000001", Assert.Single(volume.CustomerCodeItemViewModels).Name);
        }

        [Fact]
        public void D19_CustomerGoesAYearBackAndResetsTheFilter()
        {
            using var phone = new Phone().LogIn("vncustomer", "Customer123");
            var volume = CustomersSalesVolume(phone);
            var thisYearsTotal = volume.TotalSalesVolumesQuantity;

            // Going a year back and applying reloads the same volume screen, so the reference
            // taken earlier sees the new values; the year change counts as 1 filter.
            phone.Play("run FilterCommand", "run DecreaseYearCommand", "run ApplyFilterCommand");
            Assert.Equal("YEAR " + (DateTime.Today.Year - 1), volume.Time);
            Assert.Equal(1, volume.FilterAmount);
            Assert.NotEqual(thisYearsTotal, volume.TotalSalesVolumesQuantity);

            // Reset brings back the current year and its earlier total.
            phone.Play("run FilterCommand", "run ResetFilterCommand");
            Assert.Equal(ThisYear, volume.Time);
            Assert.Equal(thisYearsTotal, volume.TotalSalesVolumesQuantity);
        }

        [Fact]
        public void D20_DisplayTypePopupReturnsTheChoiceAndClosingKeepsTheFormerOne()
        {
            using var phone = SalesStaffOnMyCustomers().Play("run GotoSalesVolumeCommand", "run FilterCommand");
            var filter = (SalesVolumeFilterForSalesViewModel)phone.Top;

            // OK on the popup hands the picked item back to the filter.
            phone.Play("run DisplayTypeCommand", "run DisplayTypeItemViewModels[1].ItemClickCommand", "run OkClickCommand");
            Assert.Equal(SalesVolumesDisplayType.ByQuarter, filter.DisplayTypeValue);

            // CloseCommand dismisses without a result, so the earlier ByQuarter choice stays.
            phone.Play("run DisplayTypeCommand", "run DisplayTypeItemViewModels[0].ItemClickCommand", "run CloseCommand");
            Assert.Equal(SalesVolumesDisplayType.ByQuarter, filter.DisplayTypeValue);
        }

        [Fact]
        public void D30_CustomerCodeFilterListsTheUsersCodesAndReturnsTheOnePicked()
        {
            using var phone = new Phone().LogIn("vncustomer", "Customer123");
            var volume = CustomersSalesVolume(phone);
            phone.Play("run FilterCommand", "run FilterByCustomerCodeCommand");
            var popup = (PopupFilterByCustomerCodeViewModel)phone.Top;
            // The popup lists "All" before the user's codes, so index 2 below is the second code.
            Assert.Equal(new[] { "All", "VN1000001", "VN1000009" }, popup.CustomerCodeItemViewModels.Select(x => x.Name));

            phone.Play("run CustomerCodeItemViewModels[2].ItemClickCommand", "run OkClickCommand");
            // The chosen code shows on the filter screen before anything is applied.
            Assert.Equal("VN1000009", ((SalesVolumeFilterForCustomerViewModel)phone.Top).SelectedCustomerCodeName);

            phone.Play("run ApplyFilterCommand");
            // Applying narrows the volume screen to that one code.
            Assert.Equal("VN1000009", volume.CustomerCode);
            Assert.Equal("VN1000009", Assert.Single(volume.CustomerCodeItemViewModels).Name);
        }

        #endregion

        #region my customers

        [Fact]
        public void D21_MyCustomersPageByTenWithCountsAndTheYearsVolume()
        {
            using var phone = SalesStaffOnMyCustomers();
            var list = (MyCustomerListViewModel)phone.Top;
            // The list loads 10 customers per page.
            Assert.Equal(10, list.MyCustomerItemViewModels.Count);
            Assert.NotEqual("0 ton", list.TotalSalesVolumesQuantity);

            // Scrolling to the bottom loads the rest; the 12 rows match the two counts, 8 current
            // plus 4 potential, each shown with two digits.
            phone.Play("run ScrollToBottomCommand");
            Assert.Equal(12, list.MyCustomerItemViewModels.Count);
            Assert.Equal("08", list.CurrentCusCount);
            Assert.Equal("04", list.PotentialCusCount);

            phone.Play("run GotoSalesVolumeCommand");
            // The list's yearly total must equal the total on the staff's sales-volume screen.
            Assert.Equal(list.TotalSalesVolumesQuantity, ((SalesVolumeForSalesViewModel)phone.Top).TotalSalesVolumesQuantity);
        }

        [Fact]
        public void D22_FilterMyCustomersByKindAndInformationThenReset()
        {
            // The third entry of each type popup is picked, giving 2 active filters.
            using var phone = SalesStaffOnMyCustomers().Play("run FilterCommand",
                "run ChooseCustomerCodeTypeCommand", "run CustomerCodeTypeItemViewModels[2].ItemClickCommand", "run OkClickCommand",
                "run ChooseCustomerInfoTypeCommand", "run CustomerInfoTypeItemViewModels[2].ItemClickCommand", "run OkClickCommand",
                "run ApplyFilterCommand");
            var list = (MyCustomerListViewModel)phone.Top;
            Assert.Equal(2, list.FilterAmount);
            Assert.Equal("FILTERING", list.MyCustomerFilterTitle);
            Assert.Equal(3, list.MyCustomerItemViewModels.Count);
            // The 3 customers that match have no customer code.
            Assert.All(list.MyCustomerItemViewModels, x => Assert.Null(x.CustomerCode));

            phone.Play("run FilterCommand", "run ResetFilterCommand");
            // Reset clears the count and reloads the first page of 10.
            Assert.Equal(0, list.FilterAmount);
            Assert.Equal(10, list.MyCustomerItemViewModels.Count);
        }

        [Fact]
        public void D22_AFilterNoCustomerMatchesShowsNoList()
        {
            // The same kind of filter for camsales, with the second info type, matches nobody.
            using var phone = SalesStaffOnMyCustomers("camsales").Play("run FilterCommand",
                "run ChooseCustomerCodeTypeCommand", "run CustomerCodeTypeItemViewModels[2].ItemClickCommand", "run OkClickCommand",
                "run ChooseCustomerInfoTypeCommand", "run CustomerInfoTypeItemViewModels[1].ItemClickCommand", "run OkClickCommand",
                "run ApplyFilterCommand");
            var list = (MyCustomerListViewModel)phone.Top;
            Assert.Empty(list.MyCustomerItemViewModels);
            // An empty result hides the list rather than showing it empty.
            Assert.False(list.IsMyCustomerListShown);
        }

        [Fact]
        public void D23_PickACustomerBySearchWhenCreatingAVisit()
        {
            // Menu item 1 is the visits tab; OK in the customer picker with nothing chosen is
            // refused with a toast and the popup stays.
            using var phone = new Phone().LogIn("vnsales", "Sales123").Play("on MasterViewModel run MenuItemViewModels[1].ItemClickCommand",
                "on MasterViewModel run OpenCreateVisitViewCommand", "run ChooseCustomerCommand", "run OkClickCommand");
            Assert.True(phone.Saw("toast: Please enter the customer"));
            var popup = (PopupSelectCustomerViewModel)phone.Top;

            phone.Play("set SearchCode b");
            // After 1.5 seconds a one-letter search has still produced no list; the property stays
            // null, not empty.
            Thread.Sleep(1500);
            Assert.Null(popup.SelectCustomerItemViewModels);

            phone.Play("set SearchCode bình");
            // The longer search is polled every 100 ms for at most 50 rounds, about 5 seconds,
            // until the list is filled.
            for (var i = 0; i < 50 && popup.SelectCustomerItemViewModels == null; i++)
            {
                Thread.Sleep(100);
            }

            // Exactly one customer matches; picking it fills the popup's phone field before OK
            // hands the customer to the visit form.
            Assert.Single(popup.SelectCustomerItemViewModels);
            phone.Play("run SelectCustomerItemViewModels[0].ItemClickCommand");
            Assert.Equal("0902000002", popup.PhoneValue);

            phone.Play("run OkClickCommand");
            Assert.Equal("Trần Thị Bình", ((CreateVisitViewModel)phone.Top).CustomerName);
        }

        [Fact]
        public void D24_CreateAPotentialCustomerThenEditIt()
        {
            // An empty form is refused with the name toast first.
            using var phone = SalesStaffOnMyCustomers().Play("on MasterViewModel run OpenCreateCustomerViewCommand", "run CreateMyCusCommand");
            Assert.True(phone.Saw("toast: Please enter the customer name"));

            // With name, ID and phone set, the next missing field reported is the brand.
            phone.Play("set CustomerName Trương Văn Mới", "set CMND 079080000099", "set PhoneNumber 0902000099", "run CreateMyCusCommand");
            Assert.True(phone.Saw("toast: Please choose a brand"));

            // The second brand and the tags at positions 0 and 5 are picked; the detail screen
            // later reads them back as "Windmill" and "VIP, Mới".
            phone.Play("run SelectBrandCommand", "run BrandItemViewModels[1].ItemClickCommand", "run OkClickCommand",
                "run SelectTagCommand", "run ItemViewModels[0].ItemClickCommand", "run ItemViewModels[5].ItemClickCommand", "run OkClickCommand",
                "run CreateMyCusCommand");
            Assert.True(phone.Saw("toast: The customer was created"));
            var list = (MyCustomerListViewModel)phone.Top;
            // The new customer is appended last and starts as Potential.
            var created = list.MyCustomerItemViewModels.Last();
            Assert.EndsWith(" - Trương Văn Mới", created.CodeName);
            Assert.Equal("Potential", created.CustomerType);

            // Editing saves through the same CreateMyCusCommand, changing only the address.
            phone.Play($"run MyCustomerItemViewModels[{list.MyCustomerItemViewModels.Count - 1}].ItemClickCommand", "run EditMyCusCommand",
                "set Address 1 Lê Duẩn, Đà Nẵng", "run CreateMyCusCommand");
            Assert.True(phone.Saw("toast: The customer was updated"));
            var detail = (MyCustomerDetailViewModel)phone.Top;
            Assert.Equal("1 Lê Duẩn, Đà Nẵng", detail.Address);
            Assert.Equal("Windmill", detail.BrandName);
            Assert.Equal("VIP, Mới", detail.TagsList);
        }

        [Fact]
        public void D24_AnIdNumberOrPhoneAnotherCustomerHasIsRefused()
        {
            // 079080000002 is the ID of the customer at index 9 checked in D25, so creation is
            // refused.
            using var phone = SalesStaffOnMyCustomers().Play("on MasterViewModel run OpenCreateCustomerViewCommand",
                "run SelectBrandCommand", "run BrandItemViewModels[0].ItemClickCommand", "run OkClickCommand",
                "set CustomerName Trương Văn Mới", "set CMND 079080000002", "run CreateMyCusCommand");
            Assert.True(phone.Saw("toast: The ID number already exists"));

            // With a fresh ID, the phone 0902000003 is refused next and the form stays open.
            phone.Play("set CMND 079080000099", "set PhoneNumber 0902000003", "run CreateMyCusCommand");
            Assert.True(phone.Saw("toast: The phone number is already registered"));
            Assert.IsType<CreateMyCustomerViewModel>(phone.Top);
        }

        [Fact]
        public void D25_D26_CustomerDetailsShowsItsDataAndSharesIt()
        {
            using var phone = SalesStaffOnMyCustomers().Play("run MyCustomerItemViewModels[9].ItemClickCommand");
            var detail = (MyCustomerDetailViewModel)phone.Top;
            Assert.Equal("Trần Thị Bình", detail.CustomerName);
            Assert.Equal("079080000002", detail.CMND);
            Assert.Equal("CDN0002", detail.InvoiceCusCode);
            Assert.Equal("Đại lý Bình Minh", detail.InvoiceCusName);
            Assert.Equal("VN1000002 - Đại lý Bình Minh", Assert.Single(detail.KindOfCustomerItemViewModels).Name);
            // Delete is hidden for this customer; D27 shows it for the customer at index 0.
            Assert.False(detail.IsShownDelete);

            phone.Play("run ToggleInvoiceInfoCommand");
            // The invoice section starts shown, so one toggle hides it.
            Assert.False(detail.IsInvoiceInfoShown);

            phone.Play("run ShareMyCusCommand");
            // ShareImplementation keeps each share in its Shared list; the last entry is the text
            // just shared.
            var shared = ((ShareImplementation)CrossShare.Current).Shared.Last().Text;
            Assert.Contains("Trần Thị Bình", shared);
            Assert.Contains("0902000002", shared);
            Assert.Contains("CDN0002", shared);

            phone.Play("run GotoSalesVolumeCommand");
            var volume = (SalesVolumeForSalesViewModel)phone.Top;
            Assert.Equal("CDN0002", volume.CustomerCDNCode);
            // Volume opened from a customer is filtered by its invoice code and shows the same
            // total as the detail.
            Assert.Equal(detail.TotalSalesVolumesQuantity, volume.TotalSalesVolumesQuantity);
        }

        [Fact]
        public void D27_DeleteAPotentialCustomer()
        {
            using var phone = SalesStaffOnMyCustomers().Play("run MyCustomerItemViewModels[0].ItemClickCommand");
            Assert.True(((MyCustomerDetailViewModel)phone.Top).IsShownDelete);

            // Delete asks for confirmation; OK deletes and returns to the list.
            phone.Play("run DeleteMyCusCommand", "run OkClickCommand");
            Assert.True(phone.Saw("toast: The customer was deleted"));
            var list = (MyCustomerListViewModel)phone.Top;
            // The page of 10 drops to 9 and the deleted customer's name is gone.
            Assert.Equal(9, list.MyCustomerItemViewModels.Count);
            Assert.DoesNotContain(list.MyCustomerItemViewModels, x => x.CodeName.EndsWith("Lý Thị Lan"));
        }

        [Fact]
        public void D28_FarmOrDealerDetails()
        {
            // Item 8's first kind-of-customer row opens a farm or dealer detail screen.
            using var phone = SalesStaffOnMyCustomers().Play("run MyCustomerItemViewModels[8].ItemClickCommand", "run KindOfCustomerItemViewModels[0].ItemClickCommand");
            var farm = (FarmDealerDetailViewModel)phone.Top;
            Assert.Equal("Trại gà Cường Thịnh", farm.FarmDealerName);
            Assert.Equal("VN100004", farm.FarmDealerCode);
            Assert.Equal("3000 m²", farm.FarmDealerAcreage);
            Assert.Equal("20000 con", farm.FarmDealerScale);
            Assert.Equal("Gia cầm", farm.FarmDealerCattle);
        }

        [Fact]
        public void D31_ManagedCustomerCodeTypeReturnsTheChoiceAndClosingKeepsTheFormerOne()
        {
            using var phone = new Phone().LogIn("vnsales", "Sales123").Play("on MasterViewModel run MyOrderClickCommand", "run FilterCommand",
                "run ChooseCustomerTypeCommand", "run CustomerCodeTypeItemViewModels[2].ItemClickCommand", "run OkClickCommand");
            var filter = (SalesStaffOrderFilterViewModel)phone.Top;
            // The third type maps to Indirect; picking the second and then closing must keep it.
            Assert.Equal(ManagedCustomerCodeType.Indirect, filter.Filter.CustomerType);

            phone.Play("run ChooseCustomerTypeCommand", "run CustomerCodeTypeItemViewModels[1].ItemClickCommand", "run CloseCommand");
            Assert.Equal(ManagedCustomerCodeType.Indirect, filter.Filter.CustomerType);
        }

        #endregion

        #region the server's rules

        [Fact]
        public void SalesVolumesAreForTheirRoleOverOnePeriodWithinAYear()
        {
            using var phone = new Phone().LogIn("vncustomer", "Customer123");
            // EVBENEX_API_URL must be set, since new Uri throws on null. The token the app stored
            // after the log-in above is sent as the AccessToken header.
            var http = new HttpClient { BaseAddress = new Uri(Environment.GetEnvironmentVariable("EVBENEX_API_URL")) };
            http.DefaultRequestHeaders.Add("AccessToken", Mvx.IoCProvider.Resolve<IDataModel>().Token);
            // Posts the period as a JSON body with BeginPeriod and EndPeriod and returns only the
            // status code, blocking on Result.
            HttpStatusCode Post(string url, string from, string to)
                => http.PostAsync(url, new StringContent($"{{\"BeginPeriod\":\"{from}\",\"EndPeriod\":\"{to}\"}}", Encoding.UTF8, "application/json")).Result.StatusCode;

            // A customer may read its own volumes for a period inside one calendar year.
            Assert.Equal(HttpStatusCode.OK, Post("api/salesvolumes/getsalesvolumedetailsforcustomer", "2026-01-01", "2026-12-31"));
            // The sales endpoints answer Forbidden to a customer token.
            Assert.Equal(HttpStatusCode.Forbidden, Post("api/salesvolumes/getsalesvolumedetailsforsales", "2026-01-01", "2026-12-31"));
            Assert.Equal(HttpStatusCode.Forbidden, http.GetAsync("api/salesvolumes/getsalesvolumetotalofcurrentyear").Result.StatusCode);
            // An end before the start is a bad request.
            Assert.Equal(HttpStatusCode.BadRequest, Post("api/salesvolumes/getsalesvolumedetailsforcustomer", "2026-06-01", "2026-05-31"));
            // A period that runs from one calendar year into the next is refused, though it is no
            // longer than the accepted one.
            Assert.Equal(HttpStatusCode.BadRequest, Post("api/salesvolumes/getsalesvolumedetailsforcustomer", "2025-06-01", "2026-05-31"));
        }

        [Fact]
        public void AStaffReachesOnlyHisCustomersAndOnlyPotentialOnesAreDeleted()
        {
            // camsales' token is used against another staff member's customer.
            using var phone = new Phone().LogIn("camsales", "Sales123");
            var http = new HttpClient { BaseAddress = new Uri(Environment.GetEnvironmentVariable("EVBENEX_API_URL")) };
            http.DefaultRequestHeaders.Add("AccessToken", Mvx.IoCProvider.Resolve<IDataModel>().Token);
            const string vnsalesCustomer = "c1000000-0000-4000-8000-000000000002";
            const string camsalesCurrentCustomer = "c1000000-0000-4000-8000-000000000013";

            // Another staff member's customer answers NotFound both for reading and for deleting.
            Assert.Equal(HttpStatusCode.NotFound, http.GetAsync("api/mycustomer/getmycustomerinfo?customerid=" + vnsalesCustomer).Result.StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, http.PostAsync("api/mycustomer/deletepotentialcustomer?customerid=" + vnsalesCustomer, null).Result.StatusCode);
            // For its own current customer the delete is refused in the body, which holds
            // DeleteCustomerStatus.Error as a number.
            Assert.Equal(((int)DeleteCustomerStatus.Error).ToString(),
                http.PostAsync("api/mycustomer/deletepotentialcustomer?customerid=" + camsalesCurrentCustomer, null).Result.Content.ReadAsStringAsync().Result);
            // CDN0002 belongs to a vnsales customer (see D25), so camsales' search returns an
            // empty JSON array.
            Assert.Equal("[]", http.GetAsync("api/mycustomer/searchmycustomer?nameorcode=CDN0002&ismanager=False").Result.Content.ReadAsStringAsync().Result);
        }

        #endregion
    }
}
