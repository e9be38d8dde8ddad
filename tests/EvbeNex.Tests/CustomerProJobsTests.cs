/*
 * Drives the app end to end through Phone, which plays script lines such as "run", "set", "back"
 * and "on MasterViewModel …" against the screen on top and records what the user would see. Each
 * test logs in as a seeded account, opens the Customer tab or a shell command, and then checks the
 * screen on top, values on the dashboard cards, or what the web-browser and phone-call tasks
 * recorded. Dashboard cards are addressed by index, so the tests depend on the order in which the
 * dashboard builds its cards for each account. MasterViewModel.Instance is shared shell state,
 * read after navigation to check the Pro flag, the badge count and the language.
 */
using System.IO;
using System.Linq;
using EvbeNex.Core.ViewModels;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.CustomerPro;
using EvbeNex.Core.ViewModels.CustomerPro.Items;
using EvbeNex.Core.ViewModels.Orders.OrderDetails;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Core.ViewModels.SalesVolumes;
using EvbeNex.Core.ViewModels.Support;
using EvbeNex.Core.ViewModels.Tools;
using EvbeNex.Droid.Controls;
using I18NPortable;
using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Plugin.PhoneCall;
using MvvmCross.Plugin.WebBrowser;
using Xunit;

namespace EvbeNex.Tests
{
    /// <summary>
    /// Jobs A19–A28: the Customer tab (Pro request, Pro dashboard and its notification lists), About, the feed tool, the hotline
    /// </summary>
    public class CustomerProJobsTests
    {
        /// <summary>
        /// Script line that opens the Customer tab, the shell's first menu item.
        /// </summary>
        private const string CustomerTab = "on MasterViewModel run MenuItemViewModels[0].ItemClickCommand";

        /// <summary>
        /// Casts whatever screen is on top, so it throws InvalidCastException unless the dashboard
        /// is on top; callers use it right after opening the Customer tab.
        /// </summary>
        private static ProCustomerViewModel Dashboard(Phone phone) => (ProCustomerViewModel)phone.Top;

        [Fact]
        public void A19_APendingRequestOnceApprovedOpensTheDashboardOthersContactEvbeNexAndGuestsMustLogIn()
        {
            using (var phone = new Phone())
            {
                // Until the request is approved, refreshing the tab keeps showing the Pro request
                // form.
                phone.LogIn("vnpending", "Pending123").Play(CustomerTab, "run RefreshCommand");
                Assert.IsType<CustomerProRequestViewModel>(phone.Top);

                // Approves the pending request directly on the backend. EVBENEX_API_URL must be
                // set, because a null address makes the Uri constructor throw; .Result blocks
                // until the POST completes.
                var cms = new System.Net.Http.HttpClient { BaseAddress = new System.Uri(System.Environment.GetEnvironmentVariable("EVBENEX_API_URL")) };
                Assert.True(cms.PostAsync("cms/prorequests/vnpending/approve", null).Result.IsSuccessStatusCode);
                // Only a second refresh picks up the approval: the tab switches to the dashboard,
                // and the shell's Pro flag and zero badge follow.
                phone.Play("run RefreshCommand");
                Assert.IsType<ProCustomerViewModel>(phone.Top);
                Assert.True(MasterViewModel.Instance.IsProCustomer);
                Assert.Equal("0", MasterViewModel.Instance.MenuItemViewModels[0].ProNotificationAmount);
            }

            using (var phone = new Phone())
            {
                // An account with no request on file also sees the request form, but its contact
                // button opens a new question.
                phone.LogIn("vnfarmer", "Farmer123").Play(CustomerTab, "run RefreshCommand");
                Assert.IsType<CustomerProRequestViewModel>(phone.Top);

                phone.Play("run ContactEvbeNexCommand");
                Assert.IsType<QuestionNewViewModel>(phone.Top);
            }

            using (var phone = new Phone())
            {
                // A guest who presses contact stays on the request form and only gets the log-in
                // toast.
                phone.Play("run GuestLoginByUsernameCommand", CustomerTab, "run ContactEvbeNexCommand");
                Assert.IsType<CustomerProRequestViewModel>(phone.Top);
                Assert.True(phone.Saw("toast: " + I18N.Current["LoginRequired"]));
            }
        }

        [Fact]
        public void A20_TheDashboardSumsTheCardsAndOpensTheirDetails()
        {
            using var phone = new Phone();
            phone.LogIn("vncustomer", "Customer123").Play(CustomerTab);
            var items = Dashboard(phone).ProCustomerItemViewModels;
            // Card order for this account is 0 receivable, 1 sales volume and 2 discount. Amounts
            // use dot thousands separators and the đ sign.
            Assert.Equal("69.000.000 đ", ((CurrentAccountReceivableItemViewModel)items[0]).AccountReceivableValue);
            Assert.Equal("3.300.000 đ", ((CustomerCodeDiscountItemViewModel)items[2]).MonthDiscountValue);
            // The volume on the card is captured so that the detail screen is compared with it
            // rather than with a fixed number.
            var salesVolume = ((SalesVolumeItemViewModel)items[1]).TotalSalesVolumesQuantity;

            // Each card opens its own detail screen. "back" between them returns to the dashboard,
            // so the next index refers to the same list.
            phone.Play("run ProCustomerItemViewModels[0].ItemClickCommand");
            Assert.IsType<PopupAccountReceivableDetailsViewModel>(phone.Top);
            phone.Play("back", "run ProCustomerItemViewModels[2].ItemClickCommand");
            Assert.Equal(2, ((PopupCustomerCodeDiscountDetailsViewModel)phone.Top).CustomerCodeDiscountDetailsItemViewModels.Count);
            phone.Play("back", "run ProCustomerItemViewModels[1].ItemClickCommand");
            Assert.Equal(salesVolume, ((SalesVolumeForCustomerViewModel)phone.Top).TotalSalesVolumesQuantity);
        }

        [Fact]
        public void TheDashboardShowsOnlyWhatTheCustomerMayView()
        {
            using var phone = new Phone();
            phone.LogIn("vndealer", "Dealer123").Play(CustomerTab);
            var items = Dashboard(phone).ProCustomerItemViewModels;

            // A dealer gets no receivable or discount card, exactly one sales volume card, and
            // only these two notification lists, in this order.
            Assert.DoesNotContain(items, x => x is CurrentAccountReceivableItemViewModel || x is CustomerCodeDiscountItemViewModel);
            Assert.Single(items.OfType<SalesVolumeItemViewModel>());
            Assert.Equal(new[] { "BusinessInfo", "EInvoice" },
                items.OfType<NotificationListItemViewModel>().Select(x => x.NotificationListItemType.ToString()));
        }

        [Fact]
        public void A21_BusinessInfoListsPromotionsByTensAndOpensOne()
        {
            using var phone = new Phone();
            // Index 4 is the business info list for this account.
            phone.LogIn("vncustomer", "Customer123").Play(CustomerTab, "run ProCustomerItemViewModels[4].ItemClickCommand");
            var list = (BusinessInfoNotificationsViewModel)phone.Top;
            Assert.Equal(10, list.PromotionItemViewModels.Count);

            // One scroll to the bottom loads the next page; only growth past the first ten is
            // asserted.
            phone.Play("run ScrollToBottomCommand");
            Assert.True(list.PromotionItemViewModels.Count > 10);

            phone.Play("run PromotionItemViewModels[0].ItemClickCommand");
            Assert.IsType<PromotionDetailViewModel>(phone.Top);
        }

        [Fact]
        public void A21_A22_AListHeldAtItsBottomAsksForTheNextPageOnce()
        {
            var loads = 0;
            // The view is built with null constructor arguments; only its ScrollToBottom command
            // and OnScroll are exercised. OnScroll takes the first visible item, the visible count
            // and the total count, as in Android's scroll listener.
            var list = new CustomMvxListView(null, null) { ScrollToBottom = new MvxCommand(() => loads++) };
            // Three reports of 0 + 10 visible out of 10 all sit at the bottom, yet only one load
            // fires, because the total has not changed since the last request.
            for (var i = 0; i < 3; i++)
            {
                list.OnScroll(list, 0, 10, 10);
            }

            Assert.Equal(1, loads);
            // The total grows to 20 once the page arrives. With item 0 first, the list is not at
            // its bottom, so nothing loads; 10 + 10 of 20 reaches the new bottom and fires the
            // second load.
            list.OnScroll(list, 0, 10, 20);
            list.OnScroll(list, 10, 10, 20);
            Assert.Equal(2, loads);
        }

        [Fact]
        public void A22_AccountReceivableChangesAreAppendedNewestFirst()
        {
            using var phone = new Phone();
            // Index 6 is the list of receivable changes.
            phone.LogIn("vncustomer", "Customer123").Play(CustomerTab, "run ProCustomerItemViewModels[6].ItemClickCommand");
            var list = (AccountReceivableNotificationsViewModel)phone.Top;
            Assert.Equal(10, list.AccountReceivableItemViewModels.Count);
            var newest = list.AccountReceivableItemViewModels[0].ItemContent;
            Assert.Contains("VN1000001", newest);

            // The next page adds two entries at the end and the first entry is unchanged, so pages
            // are appended rather than re-sorted.
            phone.Play("run ScrollToBottomCommand");
            Assert.Equal(12, list.AccountReceivableItemViewModels.Count);
            Assert.Equal(newest, list.AccountReceivableItemViewModels[0].ItemContent);
        }

        [Fact]
        public void A23_EInvoicesPageByFifteenAndOpenInTheBrowser()
        {
            using var phone = new Phone();
            phone.LogIn("vncustomer", "Customer123").Play(CustomerTab, "run ProCustomerItemViewModels[5].ItemClickCommand");
            var list = (EInvoiceNotificationsViewModel)phone.Top;
            // Pages here hold fifteen, not ten. The second page brings the list to 17, so index 16
            // is its last item.
            Assert.Equal(15, list.EInvoiceItemViewModels.Count);
            Assert.Equal("0000123", list.EInvoiceItemViewModels[0].InvoiceNumber);

            phone.Play("run ScrollToBottomCommand", "run EInvoiceItemViewModels[16].ItemClickCommand");
            Assert.Equal(17, list.EInvoiceItemViewModels.Count);
            // The browser task resolved from the container records each opened address; the last
            // one must be the clicked invoice's link.
            Assert.Equal(list.EInvoiceItemViewModels[16].Link, ((MvxWebBrowserTask)Mvx.IoCProvider.Resolve<IMvxWebBrowserTask>()).ShownPages.Last());
        }

        [Fact]
        public void ACustomerWithoutEInvoicesSeesTheEmptyText()
        {
            using var phone = new Phone();
            // For this account the e-invoice list sits at index 2, because its dashboard has fewer
            // cards.
            phone.LogIn("camdealer", "Dealer123").Play(CustomerTab, "run ProCustomerItemViewModels[2].ItemClickCommand");
            var list = (EInvoiceNotificationsViewModel)phone.Top;
            Assert.Empty(list.EInvoiceItemViewModels);
            // An empty list hides the list in favour of the empty text.
            Assert.False(list.IsEInvoiceListShown);
        }

        [Fact]
        public void A24_ReadingAllOrOneOrderUpdateClearsTheUnreadCount()
        {
            using (var phone = new Phone())
            {
                // Index 7 is the order-update header. ReadAll asks for confirmation in a popup
                // before it clears the count.
                phone.LogIn("camcustomer", "Customer123").Play(CustomerTab, "run ProCustomerItemViewModels[7].ReadAllCommand");
                Assert.IsType<BasePopupViewModel>(phone.Top);
                phone.Play("run OkClickCommand");
                Assert.Equal(0, ((NotificationHeaderItemViewModel)Dashboard(phone).ProCustomerItemViewModels[7]).NumberOfUnreadOrderUpdates);
            }

            using (var phone = new Phone())
            {
                phone.LogIn("vncustomer", "Customer123").Play(CustomerTab);
                // The header is captured before an update is opened, and this same instance must
                // drop to zero, so the count is changed in place rather than by rebuilding the
                // dashboard.
                var header = (NotificationHeaderItemViewModel)Dashboard(phone).ProCustomerItemViewModels[7];
                Assert.Equal(1, header.NumberOfUnreadOrderUpdates);

                // Index 8 is the first order update under the header; opening it marks it read.
                phone.Play("run ProCustomerItemViewModels[8].ItemClickCommand");
                Assert.IsAssignableFrom<BaseOrderDetailViewModel>(phone.Top);
                Assert.Equal(0, header.NumberOfUnreadOrderUpdates);
            }
        }

        [Fact]
        public void A25_AboutShowsTheCountrysContactAndVersionUpdatesAndOnlyCustomersAsk()
        {
            using (var phone = new Phone())
            {
                // About takes its contact details from the logged-in user's country.
                phone.LogIn("vncustomer", "Customer123").Play("on MasterViewModel run AppInfoClickCommand");
                var about = (AboutViewModel)phone.Top;
                Assert.Equal("02723800000", about.PhoneTextValue);
                Assert.True(about.IsLatestVersion);

                // A customer gets the ask-a-question entry; the farmer in the next block does not.
                phone.Play("run ListQuestionCommand");
                Assert.IsType<QuestionNewViewModel>(phone.Top);
            }

            using (var phone = new Phone())
            {
                phone.LogIn("camfarmer", "Farmer123").Play("on MasterViewModel run AppInfoClickCommand");
                var about = (AboutViewModel)phone.Top;
                Assert.Equal("contact@evbenex.com.kh", about.EmailTextValue);
                Assert.False(about.IsShowSendQuestion);
            }

            // Copies the seed with its AppVersion raised, so the server advertises a newer build.
            // If the exact quoted text is absent, Replace changes nothing and the upgrade checks
            // below fail.
            var newerVersion = Phone.File("seed.json", System.Text.Encoding.UTF8.GetBytes(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "seed.json")).Replace("\"AppVersion\": \"2.1.6\"", "\"AppVersion\": \"2.2.0\"")));
            using (var phone = new Phone(newerVersion))
            {
                phone.LogIn("vnfarmer", "Farmer123");
                // The upgrade popup appears right after login, before any menu action.
                Assert.IsType<PopupUpgradeAppViewModel>(phone.Top);

                phone.Play("on MasterViewModel run AppInfoClickCommand");
                Assert.False(((AboutViewModel)phone.Top).IsLatestVersion);

                // Updating opens the store page on the device, which the harness logs.
                phone.Play("run UpdateNewVersion");
                Assert.True(phone.Saw("[device] opens market://details?id=evbenex.droidapp"));
            }
        }

        /// <summary>
        /// Shared script that fills the feed tool. It opens menu item 3 and the tool screen,
        /// confirms four picker popups with OK, then sets the herd size, a start and an end date 28
        /// days apart, and the test figures. TotalWeightAfter is left out so that each test
        /// supplies it.
        /// </summary>
        private static readonly string[] ToolInputs =
        {
            "on MasterViewModel run MenuItemViewModels[3].ItemClickCommand", "run GoToToolScreenCommand",
            "run ChooseCattleCommand", "run OkClickCommand", "run ChooseAnimalSubTypeCommand", "run OkClickCommand",
            "run ChoosePhaseCommand", "run OkClickCommand", "run ChooseFoodCommand", "run OkClickCommand",
            "set TotalNumberValue 100",
            "run CalendarStartedCommand", "run DoneCalendarCommand 2026-11-01",
            "run CalendarFinishedCommand", "run DoneCalendarCommand 2026-11-29",
            "set TotalToExamineValue 20", "set TotalProductUsedValue 300", "set TotalWeightBefore 160"
        };

        [Fact]
        public void A26_A27_TheToolRatesTheTestAndFarmersAskForSupport()
        {
            using var phone = new Phone();
            // Counting without the after-weight stays on the tool screen and raises a toast; only
            // the toast prefix is checked, not its text.
            phone.LogIn("vnfarmer", "Farmer123").Play(ToolInputs).Play("run CountCommand");
            Assert.Equal("(kg)", Assert.IsType<ToolsViewModel>(phone.Top).WeightUnit);
            Assert.True(phone.Saw("toast: "));

            // With the after-weight set, Count opens the result screen.
            phone.Play("set TotalWeightAfter 360", "run CountCommand");
            var result = (ToolsResultViewModel)phone.Top;
            // ADG follows from the inputs: (360 − 160) kg × 1000 / (20 animals × 28 days) ≈ 357.1
            // g, shown as 357.
            Assert.Equal("28", result.NumberOfExperimentDatesValue);
            Assert.Equal("357", result.ADGValue);
            Assert.Equal("NeedToImprove", result.ADGRate.ToString());
            Assert.Equal("NeedToImprove", result.DFIRate.ToString());
            // The rating is also checked in the rendered Android view with id adgRate, so the
            // binding to the localized text is covered.
            Assert.Equal(I18N.Current["RateNeedToImprove"], ((Android.Widget.TextView)AndroidHost.Program.Presenter.Views.Find(result, "adgRate")).Text);
            Assert.Equal("VeryGood", result.FCRRate.ToString());
            Assert.Equal("Average weight gain per animal per day (g)", result.ADGDescribe);
            // Switching the shell language re-translates the open result screen's description
            // without reopening it.
            phone.Play("on MasterViewModel run VnClickCommand");
            Assert.Equal("Số gam tăng trọng bình quân mỗi con mỗi ngày", result.ADGDescribe);

            phone.Play("run SupportCommand");
            Assert.IsType<QuestionNewViewModel>(phone.Top);
        }

        [Fact]
        public void OnlyFarmersSendTheToolResultToSupport()
        {
            using var phone = new Phone();
            // A dealer plays the same inputs. Support then leaves the result screen on top and
            // shows the supporter error instead of opening a question.
            phone.LogIn("vndealer", "Dealer123").Play(ToolInputs).Play("set TotalWeightAfter 360", "run CountCommand", "run SupportCommand");
            Assert.IsType<ToolsResultViewModel>(phone.Top);
            Assert.True(phone.Saw("toast: " + I18N.Current["SendSupportAsSupporterError"]));
        }

        [Fact]
        public void A28_TheHotlineDialsTheCountrysNumber()
        {
            using (var phone = new Phone())
            {
                phone.LogIn("vncustomer", "Customer123").Play("on MasterViewModel run HotlineClickCommand");
                // The phone-call task records each dialled number. The number depends on the
                // user's country, checked here for one account of each country.
                Assert.Equal("19001234", ((MvxPhoneCallTask)Mvx.IoCProvider.Resolve<IMvxPhoneCallTask>()).CalledNumbers.Last());
            }

            using (var phone = new Phone())
            {
                phone.LogIn("camcustomer", "Customer123").Play("on MasterViewModel run HotlineClickCommand");
                Assert.Equal("023900123", ((MvxPhoneCallTask)Mvx.IoCProvider.Resolve<IMvxPhoneCallTask>()).CalledNumbers.Last());
            }
        }
    }
}
