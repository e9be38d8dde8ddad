using System;
using System.IO;
using System.Linq;
using EvbeNex.Core.ViewModels;
using EvbeNex.Core.ViewModels.Orders.CompleteOrders;
using EvbeNex.Core.ViewModels.Orders.OrderDetails;
using EvbeNex.Core.ViewModels.Orders.OrderLists;
using EvbeNex.Core.ViewModels.Orders.Orders;
using EvbeNex.Core.ViewModels.Orders.SalesOrders.Customer;
using EvbeNex.Core.ViewModels.Orders.SalesOrders.SalesStaff;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Helpers;
using MvvmCross;
using MvvmCross.Plugin.PhoneCall;
using MvvmCross.Plugin.WebBrowser;
using Xunit;
using Host = AndroidHost.Program;

namespace EvbeNex.Tests
{
    /// <summary>
    /// Jobs B13–B33: the cart, completing and sending orders, order lists and details, sales orders, e-invoices
    /// (seed: stubs/EvbeNex.Api/Seed/Orders.json; vncustomer owns orders EV000001–EV000004, camcustomer EV000006–EV000008)
    /// </summary>
    public class OrderJobsTests
    {
        /// <summary>
        /// This opens My Orders from the left menu; the list screen it shows depends on the user's
        /// role and country.
        /// </summary>
        private const string MyOrders = "on MasterViewModel run MyOrderClickCommand";

        /// <summary>
        /// A day from today on that is a working day in the country
        /// </summary>
        private static string WorkingDay(int fromToday, Country country)
        {
            // Start at today plus fromToday and move forward to the first working day of that
            // country per DateTimeHelper. For example, fromToday 2 landing on a non-working day
            // gives the next working day. The date is written as yyyy-MM-dd, the form the scripted
            // "set" steps take.
            var day = DateTime.Today.AddDays(fromToday);
            while (!DateTimeHelper.IsWorkingDay(day, country))
            {
                day = day.AddDays(1);
            }

            return day.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Adds a product code (the first found for the search) to the cart with a quantity on a date
        /// </summary>
        private static Phone Add(Phone phone, string search, int quantity, string date)
            => phone.Play("run AddProductCommand", $"set SearchCode {search}", "run ProductCodeItemViewModels[0].ItemClickCommand",
                $"set RequestedDeliveryDateItemViewModels[0].Quantity {quantity}",
                $"set RequestedDeliveryDateItemViewModels[0].RequestedDeliveryDateItem.RequestedDeliveryDate {date}", "run OkClickCommand");

        /// <summary>
        /// The cart with two products, then the complete-order screen
        /// </summary>
        private static Phone ToCompleteOrder(string user, string country)
        {
            // All users passed here share the password Customer123.
            var phone = new Phone().LogIn(user, "Customer123").Play("on MasterViewModel run OrderClickCommand");
            // "CAM" maps to Country.CAM; any other string is treated as VN.
            var date = WorkingDay(2, country == "CAM" ? Country.CAM : Country.VN);
            // The first product depends on the country, while the second is the same for both.
            // Both lines use one date, so the cart holds two distinct products rather than a
            // duplicate.
            Add(phone, country == "CAM" ? "WM100-25" : "EV9014-25", 20, date);
            Add(phone, "EV7010P4B", 500, date);
            // The phone is left on the complete-order screen and not disposed; callers own it with
            // using.
            return phone.Play("run PurchaseCommand");
        }

        [Fact]
        public void B13_TheCartSumsItsProductsAndOpensCompletingTheOrder()
        {
            using var phone = new Phone().LogIn("vncustomer", "Customer123").Play("on MasterViewModel run OrderClickCommand");
            // The two products go on different working days, and the cart still counts them as two
            // products.
            Add(phone, "EV9014-40", 10, WorkingDay(2, Country.VN));
            Add(phone, "EV2120P3-25", 4, WorkingDay(3, Country.VN));

            var cart = (OrderViewModel)phone.Top;
            Assert.Equal("2 products", cart.NumberOfProducts);
            Assert.Equal("500 (kgs)", cart.TotalWeight);
            Assert.Equal("VN1000001", cart.OrderModel.CustomerCode.ERPCustomerCode);
            // Leaving and reopening the cart keeps its lines, so the purchase still reaches the
            // Vietnamese complete-order screen.
            phone.Play("back", "on MasterViewModel run OrderClickCommand", "run PurchaseCommand");
            Assert.IsType<VietCompleteOrderViewModel>(phone.Top);
        }

        [Fact]
        public void B13_AnEmptyCartACodeWithoutQuantityOrTwiceOnADayIsRefused()
        {
            // Purchasing an empty cart is refused with the invalid-order popup.
            using var phone = new Phone().LogIn("vncustomer", "Customer123").Play("on MasterViewModel run OrderClickCommand", "run PurchaseCommand");
            Assert.IsType<PopupInvalidOrderViewModel>(phone.Top);

            var date = WorkingDay(2, Country.VN);
            // Back closes the popup before the product is added.
            Add(phone.Play("back"), "EV9014-25", 5, date);
            // A line with quantity 0 is refused.
            phone.Play("set OrderItemLineViewModels[0].OrderItemLineModel.Quantity 0", "run PurchaseCommand");
            Assert.IsType<PopupInvalidOrderViewModel>(phone.Top);

            phone.Play("back", "set OrderItemLineViewModels[0].OrderItemLineModel.Quantity 5", "run OrderItemLineViewModels[0].RequestedDeliveryDateAddedCommand",
                $"set OrderItemLineViewModels[1].OrderItemLineModel.RequestedDeliveryDate {date}", "set OrderItemLineViewModels[1].OrderItemLineModel.Quantity 3",
                "run PurchaseCommand");
            Assert.IsType<PopupInvalidOrderViewModel>(phone.Top);
        }

        [Fact]
        public void B13_UsersWithoutACustomerCodeCannotAddProducts()
        {
            // AddProductCommand leaves the user on the cart and only shows a toast, whose text is
            // not pinned here.
            using var phone = new Phone().LogIn("vnfarmer", "Farmer123").Play("on MasterViewModel run OrderClickCommand", "run AddProductCommand");
            Assert.IsType<OrderViewModel>(phone.Top);
            Assert.True(phone.Saw("toast: "));
        }

        [Fact]
        public void B14_PickingALinesDateMovesItsDeliveryDate()
        {
            using var phone = new Phone().LogIn("vncustomer", "Customer123").Play("on MasterViewModel run OrderClickCommand");
            Add(phone, "EV9014-25", 5, WorkingDay(2, Country.VN));
            var picked = WorkingDay(6, Country.VN);
            // Selecting a date is what enables OK in the date popup.
            phone.Play("run OrderItemLineViewModels[0].RequestDateCommand", "run DateSelectedCommand");
            Assert.True(((PopupPickDateViewModel)phone.Top).OkButtonEnabled);

            phone.Play($"run DoneCalendarCommand {picked}");
            // The yyyy-MM-dd string parses to midnight of that day, which the line's date must
            // equal.
            Assert.Equal(DateTime.Parse(picked), ((OrderViewModel)phone.Top).OrderItemLineViewModels[0].OrderItemLineModel.RequestedDeliveryDate);
        }

        [Fact]
        public void B15_SendingAnOrderStoresItShowsItsDetailAndListsIt()
        {
            using var phone = ToCompleteOrder("vncustomer", "VN");
            // Sending without a factory is stopped with a toast, and the screen stays.
            phone.Play("run SendOrderCommand");
            Assert.True(phone.Saw("toast: Please choose a factory"));

            // The first SelectFactory is cancelled with back; the factory is picked on the second
            // opening.
            phone.Play("run SelectFactoryCommand", "back", "run SelectFactoryCommand", "run FactoryItemViewModels[0].ItemClickCommand", "run OkClickCommand",
                "set OrderNote Giao buổi sáng", "run SendOrderCommand");
            var detail = (VietOrderDetailViewModel)phone.Top;
            Assert.True(phone.Saw("toast: The order was placed"));
            // After sending, neither the cart nor the complete-order screen remains on the
            // presenter stack, so back cannot return to them.
            Assert.DoesNotContain(Host.Presenter.Stack, x => x is OrderViewModel || x is VietCompleteOrderViewModel);
            Assert.Equal("Order EV000010", detail.OrderName);
            Assert.Equal("Giao buổi sáng", detail.OrderNote);
            Assert.Equal("Nhà máy Long An", detail.TakingArea);
            // Vietnamese amounts use dots as thousands separators and a trailing đ.
            Assert.Equal("12.400.000 đ", detail.EstimatedAmount);
            // A sent order empties the cart.
            Assert.Empty(((OrderViewModel)phone.Play("back", "on MasterViewModel run OrderClickCommand").Top).OrderItemLineViewModels);

            var list = (VietOrderListViewModel)phone.Play("back", MyOrders).Top;
            // The new order heads the list.
            Assert.Equal("Order EV000010", list.OrderItemViewModels[0].ConfirmCode);
        }

        [Fact]
        public void B15_CambodianOrdersShowBagsAndTheWeightAndUnitPrices()
        {
            using var phone = ToCompleteOrder("camcustomer", "CAM");
            var complete = (CamCompleteOrderViewModel)phone.Top;
            Assert.Equal("2 products, 20 bags, 1 ton", complete.OrderInfo);

            phone.Play("run SelectFactoryCommand", "run FactoryItemViewModels[1].ItemClickCommand", "run OkClickCommand",
                $"set DeliveryDate {DateTime.Today.AddDays(-1):yyyy-MM-dd}", "run SendOrderCommand");
            Assert.True(phone.Saw("toast: The delivery date is not valid"));

            phone.Play($"set DeliveryDate {WorkingDay(3, Country.CAM)}", "run SendOrderCommand");
            var detail = (CamOrderDetailViewModel)phone.Top;
            Assert.Equal("Kampong Speu Factory", detail.TakingArea);
            Assert.Equal("515.00 $", detail.EstimatedAmount);
            // Contents[0] is the product code, and its last column is the unit price.
            Assert.Equal("0.48 $", detail.OrderItemLineItemViewModels.First(x => x.Contents[0] == "EV7010P4B").Contents.Last());
        }

        [Fact]
        public void B16_TheFactoriesAreThoseOfTheCustomerCodeAndTheChoiceSetsTheTakingAreaAndPrices()
        {
            using var phone = ToCompleteOrder("vncustomer", "VN");
            phone.Play("run SelectFactoryCommand");
            // Only the factories of the customer code are listed, in this order.
            Assert.Equal(new[] { "Nhà máy Long An", "Nhà máy Đồng Nai" }, ((PopupSelectFactoryViewModel)phone.Top).FactoryItemViewModels.Select(x => x.Name));

            phone.Play("run FactoryItemViewModels[1].ItemClickCommand", "run OkClickCommand");
            var complete = (VietCompleteOrderViewModel)phone.Top;
            Assert.Equal("Nhà máy Đồng Nai", complete.TakingArea);
            // The total follows the chosen factory's prices.
            Assert.Equal("12.425.000 đ", complete.TotalOriginalPrice);

            // Back closes the factory popup, and a second back from the master leaves the
            // complete-order screen for the cart.
            phone.Play("run SelectFactoryCommand", "back", "on MasterViewModel back");
            Assert.IsType<OrderViewModel>(phone.Top);
        }

        [Fact]
        public void B17_AddressesAreAddedRemovedAndTheChosenOneReturned()
        {
            using var phone = ToCompleteOrder("vncustomer", "VN");
            // The default delivery address comes from the customer.
            Assert.Equal("12 Nguyễn Huệ, Quận 1, TP. Hồ Chí Minh", ((VietCompleteOrderViewModel)phone.Top).DeliveryAddress);

            // After adding one address and removing another, the list holds the default and the
            // added one.
            phone.Play("run SelectDeliveryAddressCommand", "set NewAddressText 99 Trần Hưng Đạo, Quận 5", "run AddAddressCommand",
                "run AddressItemViewModels[1].RemoveAddressClickCommand");
            Assert.Equal(new[] { "12 Nguyễn Huệ, Quận 1, TP. Hồ Chí Minh", "99 Trần Hưng Đạo, Quận 5" },
                ((PopupSelectDeliveryAddressViewModel)phone.Top).AddressItemViewModels.Select(x => x.Address));

            // OK without tapping an item returns the added address as the delivery address.
            phone.Play("run OkClickCommand");
            Assert.Equal("99 Trần Hưng Đạo, Quận 5", ((VietCompleteOrderViewModel)phone.Top).DeliveryAddress);

            phone.Play("run SelectDeliveryAddressCommand");
            // Reopening still shows two addresses, so the added one persists.
            Assert.Equal(2, ((PopupSelectDeliveryAddressViewModel)phone.Top).AddressItemViewModels.Count);

            // An address containing "&" must come back unchanged.
            phone.Play("set NewAddressText 7 Lê Lợi & Pasteur, Quận 1", "run AddAddressCommand", "run OkClickCommand");
            Assert.Equal("7 Lê Lợi & Pasteur, Quận 1", ((VietCompleteOrderViewModel)phone.Top).DeliveryAddress);
        }

        [Fact]
        public void B18_TheCreatorEditsASavedOrderButNotAnother()
        {
            using var phone = new Phone().LogIn("vncustomer", "Customer123").Play(MyOrders, "run OrderItemViewModels[0].ItemClickCommand");
            Assert.True(((VietOrderDetailViewModel)phone.Top).CanEdit);

            phone.Play("run EditOrderCommand", "set OrderItemLineViewModels[0].OrderItemLineModel.Quantity 30", "run PurchaseCommand");
            // Depending on today's date, purchasing may raise the non-working-day popup; OK
            // dismisses it so the test can go on.
            if (phone.Top is PopupNonWorkingDayViewModel)
            {
                phone.Play("run OkClickCommand");
            }

            // The seeded note is carried into the edit.
            Assert.Equal("Giao buổi sáng", ((VietCompleteOrderViewModel)phone.Top).OrderNote);
            phone.Play("set OrderNote Sửa", "run SelectFactoryCommand", "run FactoryItemViewModels[0].ItemClickCommand", "run OkClickCommand", "run SendOrderCommand");
            var detail = (VietOrderDetailViewModel)phone.Top;
            Assert.True(phone.Saw("toast: The order was edited"));
            Assert.Equal("Sửa", detail.OrderNote);
            // The total weight is recomputed from the edited quantity.
            Assert.Equal("1,700 (kgs)", detail.TotalWeight);

            phone.Play("back", "run OrderItemViewModels[1].ItemClickCommand");
            // Order 1 was created by someone else, so it is not editable.
            Assert.False(((VietOrderDetailViewModel)phone.Top).CanEdit);
        }

        [Fact]
        public void B19_AManagerCopiesAnOrderIntoTheCartButACustomerMayNot()
        {
            using (var phone = new Phone().LogIn("vnmanager", "Manager123").Play(MyOrders, "run SalesStaffOrderItemViewModels[1].ItemClickCommand"))
            {
                Assert.True(((VietOrderDetailViewModel)phone.Top).CanCopy);
                phone.Play("run CopyOrderCommand");
                var cart = (OrderViewModel)phone.Top;
                Assert.Equal(2, cart.OrderItemLineViewModels.Count);
                // Copied lines never keep a date in the past.
                Assert.All(cart.OrderItemLineViewModels, x => Assert.True(x.OrderItemLineModel.RequestedDeliveryDate >= DateTime.Today));

                phone.Play("set OrderItemLineViewModels[0].OrderItemLineModel.Quantity 30");
                // After Relaunch the cart still holds the edited quantity, so the cart persists
                // across launches.
                phone.Relaunch();
                phone.Play("on MasterViewModel run OrderClickCommand");
                Assert.Equal(30, ((OrderViewModel)phone.Top).OrderItemLineViewModels[0].OrderItemLineModel.Quantity);
            }

            using (var phone = new Phone().LogIn("vncustomer", "Customer123").Play(MyOrders, "run OrderItemViewModels[1].ItemClickCommand"))
            {
                Assert.False(((VietOrderDetailViewModel)phone.Top).CanCopy);
            }
        }

        [Fact]
        public void B20_MyOrdersAreListedNewestFirstInEachCountry()
        {
            using (var phone = new Phone().LogIn("vncustomer", "Customer123").Play(MyOrders))
            {
                var list = (VietOrderListViewModel)phone.Top;
                // Viet ConfirmCode reads "Order EV…", so only the code after the last space is
                // compared.
                Assert.Equal(new[] { "EV000001", "EV000002", "EV000003", "EV000004" }, list.OrderItemViewModels.Select(x => x.ConfirmCode.Split(' ').Last()));
                Assert.Equal("Created by Phạm Thị Dung", list.OrderItemViewModels[2].CreatorName);
                Assert.False(list.IsNoDataShow);
            }

            using (var phone = new Phone().LogIn("camcustomer", "Customer123").Play(MyOrders))
            {
                var list = (CamOrderListViewModel)phone.Top;
                Assert.Equal(3, list.OrderItemViewModels.Count);
                Assert.Equal("1,580.00 $", list.OrderItemViewModels[1].BigPrice);
            }
        }

        [Fact]
        public void B21_B22_FilteringByStatusAndCreatorCountsTheFiltersAndReloads()
        {
            using var phone = new Phone().LogIn("vncustomer", "Customer123").Play(MyOrders, "run FilterCommand", "run ChooseStatusCommand");
            var statuses = ((PopupOrderStatusViewModel)phone.Top).OrderStatusItemViewModels;
            Assert.Equal("All", statuses[0].Name);
            // OrderStatus.None is never offered as a choice.
            Assert.DoesNotContain(statuses, x => x.Value == OrderStatus.None);

            // Closing discards the pick, so the filter still shows All.
            phone.Play("run OrderStatusItemViewModels[12].ItemClickCommand", "run CloseCommand");
            Assert.Equal("All", ((EvbeNex.Core.ViewModels.Orders.OrderFilterViewModel)phone.Top).FilterItemViewModels[0].FilterValue);

            phone.Play("run ChooseStatusCommand", "run OrderStatusItemViewModels[1].ItemClickCommand", "run OkClickCommand",
                "run ChooseCreatorCommand", "run ItemViewModels[1].ItemClickCommand", "run OkClickCommand", "run ApplyFilterCommand");
            var list = (VietOrderListViewModel)phone.Top;
            // One status and one creator make two active filters.
            Assert.Equal(2, list.FilterAmount);
            Assert.Equal("FILTERING", list.OrderList);
            Assert.Equal("Order EV000001", Assert.Single(list.OrderItemViewModels).ConfirmCode);

            // Status 14 matches none of this customer's orders.
            phone.Play("run FilterCommand", "run ChooseStatusCommand", "run OrderStatusItemViewModels[14].ItemClickCommand", "run OkClickCommand", "run ApplyFilterCommand");
            Assert.True(((VietOrderListViewModel)phone.Top).IsNoDataShow);
        }

        [Fact]
        public void B23_AnOrdersDetailShowsItsAmountsSalesOrdersAndDialsTheHotline()
        {
            using (var phone = new Phone().LogIn("vncustomer", "Customer123").Play(MyOrders, "run OrderItemViewModels[1].ItemClickCommand"))
            {
                var detail = (VietOrderDetailViewModel)phone.Top;
                Assert.Equal("Confirmed", detail.StatusText);
                Assert.Equal("24.500.000 đ", detail.PaymentAmount);
                Assert.Equal(new[] { "3100000001", "3100000002" }, detail.SalesOrderIdItemViewModels.Select(x => x.ERPOrderCode));
                phone.Play("run CallHotline1Command");
                // The phone-call task records every dialled number; the last one is the hotline
                // just called.
                Assert.Equal("02723800001", ((MvxPhoneCallTask)Mvx.IoCProvider.Resolve<IMvxPhoneCallTask>()).CalledNumbers.Last());
            }

            using (var phone = new Phone().LogIn("camcustomer", "Customer123").Play(MyOrders, "run OrderItemViewModels[1].ItemClickCommand"))
            {
                var detail = (CamOrderDetailViewModel)phone.Top;
                Assert.Equal("1,580.00 $", detail.PaymentAmount);
                Assert.Equal("0.55 $", detail.OrderItemLineItemViewModels.First(x => x.Contents[0] == "WM100-25").Contents.Last());
            }
        }

        [Fact]
        public void B23_ADealerSeesOnlyHisOrderAndWhichPricesAreNotSetYet()
        {
            using var phone = new Phone().LogIn("vndealer", "Dealer123").Play(MyOrders);
            // The dealer's list holds only EV000005.
            Assert.Equal("Order EV000005", Assert.Single(((VietOrderListViewModel)phone.Top).OrderItemViewModels).ConfirmCode);

            phone.Play("run OrderItemViewModels[0].ItemClickCommand");
            // The question mark marks lines whose price is not set yet.
            Assert.True(((VietOrderDetailViewModel)phone.Top).IsPriceQuestionMarkShown);
            phone.Play("run ViewUpdatingProductCodePriceCommand");
            Assert.IsType<PopupUpdatingProductCodePriceViewModel>(phone.Top);
        }

        [Fact]
        public void B24_B25_TheHistoryAndTheNotesOfAnOrderAndOfASalesOrder()
        {
            using var phone = new Phone().LogIn("vncustomer", "Customer123").Play(MyOrders, "run OrderItemViewModels[1].ItemClickCommand", "run OrderHistoryCommand");
            // The history runs from oldest to newest status.
            Assert.Equal(new[] { "Saved", "Sent", "Confirmed" }, ((PopupOrderHistoryViewModel)phone.Top).OrderHistoryItemViewModels.Select(x => x.StatusText));

            phone.Play("back", "run ViewNoteHistoryCommand");
            var notes = ((PopupOrderNoteViewModel)phone.Top).NoteItemViewModels;
            Assert.Equal(new[] { "Đã nhận đơn", "Xác nhận giao 2 chuyến" }, notes.Select(x => x.Note));
            Assert.Equal("Trần Kế Toán", notes[0].Name);

            phone.Play("back", "run SalesOrderIdItemViewModels[1].ItemClickCommand", "run ViewNoteHistoryCommand");
            Assert.Equal("Chờ xe", Assert.Single(((PopupSalesOrderNoteViewModel)phone.Top).NoteItemViewModels).Note);
        }

        [Fact]
        public void B26_TheBarcodesOfEachSalesOrderAndAQRCodeAreSavedAsImageFiles()
        {
            // The first order's barcodes cannot be saved, and a toast reports it.
            using var phone = new Phone().LogIn("vncustomer", "Customer123").Play(MyOrders, "run OrderItemViewModels[0].ItemClickCommand", "run DownloadAllBarcodesCommand");
            Assert.True(phone.Saw("toast: The barcode could not be saved"));

            phone.Play("back", "run OrderItemViewModels[1].ItemClickCommand", "run DownloadAllBarcodesCommand");
            var device = Environment.GetEnvironmentVariable("ANDROID_DEVICE_DIR");
            Assert.True(phone.Saw("toast: The barcode was saved"));

            phone.Play("run SalesOrderIdItemViewModels[0].ItemClickCommand", "run DownloadQRCodeCommand");
            var files = Directory.GetFiles(device, "*.png", SearchOption.AllDirectories);
            // Order 1 has two sales orders, so two barcodes plus one QR code make three PNG files.
            // Any other PNG under the device directory would break this count.
            Assert.Equal(3, files.Length);
            Assert.All(files, x => Assert.True(new FileInfo(x).Length > 0));
        }

        [Fact]
        public void B27_B28_B33_ASalesOrdersAmountsByRoleAndItsEInvoiceOpensInTheBrowser()
        {
            using (var phone = new Phone().LogIn("vncustomer", "Customer123").Play(MyOrders, "run OrderItemViewModels[1].ItemClickCommand", "run SalesOrderIdItemViewModels[0].ItemClickCommand"))
            {
                var salesOrder = (VietSalesOrderForCustomerViewModel)phone.Top;
                Assert.Equal("11.400.000 đ", salesOrder.PaymentAmount);
                Assert.Contains("62C-123.45", salesOrder.MoreInfo);
                Assert.NotEmpty(salesOrder.CodeBytes);

                phone.Play("run EInvoiceList[0].ItemClickCommand");
                Assert.Equal("https://einvoice.evbenex.com/view/0000123", ((MvxWebBrowserTask)Mvx.IoCProvider.Resolve<IMvxWebBrowserTask>()).ShownPages.Last());
            }

            using (var phone = new Phone().LogIn("camsales", "Sales123").Play(MyOrders))
            {
                // The index is looked up, so the list order does not matter. Here ConfirmCode has
                // no "Order " prefix.
                var order = ((SalesStaffOrderListViewModel)phone.Top).SalesStaffOrderItemViewModels.FindIndex(x => x.ConfirmCode == "EV000007");
                phone.Play($"run SalesStaffOrderItemViewModels[{order}].ItemClickCommand", "run SalesOrderIdItemViewModels[0].ItemClickCommand");
                var salesOrder = (CamSalesOrderForSalesStaffViewModel)phone.Top;
                Assert.Equal("1,560.00 $", salesOrder.PaymentAmount);
                Assert.True(salesOrder.IsPaymentAmountShown);
            }
        }

        [Fact]
        public void B29_B30_SalesStaffSeeTheirCustomersOrdersAndFilterThem()
        {
            using var phone = new Phone().LogIn("vnsales", "Sales123").Play(MyOrders);
            var list = (SalesStaffOrderListViewModel)phone.Top;
            // vnsales sees the orders of all its customers, five in the seed.
            Assert.Equal(5, list.SalesStaffOrderItemViewModels.Count);
            Assert.True(list.SalesStaffOrderItemViewModels.Single(x => x.ConfirmCode == "EV000003").IsWeightWarningShown);

            // A date range of the last 30 days, one customer type, one status and the
            // not-met-quantity switch count as four filters.
            phone.Play("run FilterCommand", "run BeginCalendarCommand", $"run DoneCalendarCommand {DateTime.Today.AddDays(-30):yyyy-MM-dd}",
                "run EndCalendarCommand", $"run DoneCalendarCommand {DateTime.Today:yyyy-MM-dd}",
                "run ChooseCustomerTypeCommand", "run CustomerCodeTypeItemViewModels[1].ItemClickCommand", "run OkClickCommand",
                "run ChooseStatusCommand", "run OrderStatusItemViewModels[11].ItemClickCommand", "run OkClickCommand", "run OnlyNotMeetQuantityOrdersCommand",
                "run ApplyFilterCommand");
            list = (SalesStaffOrderListViewModel)phone.Top;
            Assert.Equal(4, list.FilterAmount);
            Assert.Equal("EV000003", Assert.Single(list.SalesStaffOrderItemViewModels).ConfirmCode);

            phone.Play("run FilterCommand", "run ChooseCustomerTypeCommand", "run CustomerCodeTypeItemViewModels[2].ItemClickCommand", "run OkClickCommand", "run ApplyFilterCommand");
            Assert.True(((SalesStaffOrderListViewModel)phone.Top).IsNoDataShow);
        }

        [Fact]
        public void B31_TheUnreadOrdersIconShowsUntilTheUnreadOrderIsOpenedByItsCustomer()
        {
            using var phone = new Phone().LogIn("vnsales", "Sales123").Play(MyOrders);
            var order = ((SalesStaffOrderListViewModel)phone.Top).SalesStaffOrderItemViewModels.FindIndex(x => x.ConfirmCode == "EV000002");
            // The sales staff member opens EV000002 and logs out, then its customer logs in on the
            // same phone. Stack[0] is the master view model.
            phone.Play($"run SalesStaffOrderItemViewModels[{order}].ItemClickCommand", "back",
                "on MasterViewModel run AccountInfoClickCommand", "run LogoutCommand", "run OkClickCommand").LogIn("vncustomer", "Customer123");
            Assert.True(((MasterViewModel)Host.Presenter.Stack[0]).IsUnReadOrderIconShown);

            phone.Play(MyOrders, "run OrderItemViewModels[1].ItemClickCommand");
            // The unread state must survive Relaunch, so opening the order clears it for good.
            phone.Relaunch();
            Assert.False(((MasterViewModel)Host.Presenter.Stack[0]).IsUnReadOrderIconShown);
        }
    }
}
