/*
 * Drives the app's visit screens with scripted command strings on a Phone and checks which view
 * model ends up on top, what its properties hold and which toasts appeared. Each test logs in as a
 * seeded user and opens the Visits menu item by index. It then plays commands such as "run X",
 * "set X value", "pick path" and "back". OnVisits, Pick and LogOutAndIn bundle the sequences that
 * recur, and Post skips the UI to log in over HTTP and read the status code of a visit endpoint.
 * Several tests create, delete or approve seeded records, and every expected count is written
 * against the seed described in the class summary.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading;
using EvbeNex.Core.ViewModels;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Core.ViewModels.Visits;
using EvbeNex.Shared.Enums;
using Xunit;
using Host = AndroidHost.Program;

namespace EvbeNex.Tests
{
    /// <summary>
    /// Jobs D1–D16: visits, visit reports and the manager's answers (seed: Seed/Visits.json; vnsales has visits in 2 and 5 days,
    /// a report not written from yesterday, and reports Sent, Approved and Rejected; vnmanager answers vnsales)
    /// </summary>
    public class VisitJobsTests
    {
        /// <summary>
        /// Logged in and on the Visits tab (the 2nd menu item for sales staff, the 1st for managers)
        /// </summary>
        private static Phone OnVisits(string username, string password, int visitMenu = 1)
            => new Phone().LogIn(username, password).Play($"on MasterViewModel run MenuItemViewModels[{visitMenu}].ItemClickCommand");

        /// <summary>
        /// Opens a dropdown popup with the given command, clicks the zero-based entry at item and
        /// confirms with OK. It returns the same phone so further Play calls can chain.
        /// </summary>
        private static Phone Pick(Phone phone, string command, int item)
            => phone.Play($"run {command}", $"run DropdownItemViewModels[{item}].ItemClickCommand", "run OkClickCommand");

        /// <summary>
        /// Logs out through the account info popup and confirms, then logs in as another user on
        /// the same phone and opens the menu at visitMenu. Managers pass 0 because Visits is their
        /// first menu item.
        /// </summary>
        private static Phone LogOutAndIn(Phone phone, string username, string password, int visitMenu = 1)
            => phone.Play("on MasterViewModel run AccountInfoClickCommand", "run LogoutCommand", "run OkClickCommand")
                .LogIn(username, password).Play($"on MasterViewModel run MenuItemViewModels[{visitMenu}].ItemClickCommand");

        [Fact]
        public void D1_DashboardShowsNextVisitsMyReportsAndCounters()
        {
            using var phone = OnVisits("vnsales", "Sales123");
            var main = Assert.IsType<VisitMainViewModel>(phone.Top);

            // CodeName reads "code - name", so Split(" - ")[1] keeps the name: "40001233 - Ngô Thị
            // Hoa" gives "Ngô Thị Hoa".
            Assert.Equal(new[] { "Nguyễn Văn An", "Ngô Thị Hoa" }, main.VisitMainItemViewModels.Select(x => x.CodeName.Split(" - ")[1]));
            Assert.Equal(3, main.ReportMainItemViewModels.Count);
            // Counters are strings in parentheses: two upcoming visits and one report in each of
            // the four statuses the seed gives vnsales.
            Assert.Equal(new[] { "(2)", "(1)", "(1)", "(1)", "(1)" }, new[] { main.StatusCount, main.NotYetUpdatedReportCount, main.SentReportCount, main.ApprovedReportCount, main.RejectedReportCount });
            // vnsales answers nobody's reports, so the received list is empty.
            Assert.Empty(main.ReceivedReportMainItemViewModels);
        }

        [Fact]
        public void D2_VisitListHoldsVisitsToComeWithoutReport()
        {
            using var phone = OnVisits("camsales", "Sales123").Play("run SeeMoreCommand", "run ScrollToBottomCommand");
            var list = Assert.IsType<VisitListViewModel>(phone.Top);

            // Even after scrolling to the bottom, camsales should see exactly one visit.
            Assert.Equal("(1)", list.VisitCount);
            Assert.Equal("Customer care", Assert.Single(list.VisitMainItemViewModels).TypeOfVisit);
        }

        [Fact]
        public void D3_D5_FilterVisitsByTypeOfVisit()
        {
            using var phone = OnVisits("vnsales", "Sales123").Play("run SeeMoreCommand", "run FilterCommand", "run ChooseTypeOfVisitCommand");
            // The type-of-visit popup offers five entries.
            Assert.Equal(5, ((PopupTypeOfVisitViewModel)phone.Top).DropdownItemViewModels.Count);

            // Entry 2 is chosen, OK closes the popup and ApplyFilter returns to the list.
            // FilterAmount counts the criteria in use, so one type gives 1.
            phone.Play("run DropdownItemViewModels[2].ItemClickCommand", "run OkClickCommand", "run ApplyFilterCommand");
            var list = Assert.IsType<VisitListViewModel>(phone.Top);
            Assert.Equal(1, list.FilterAmount);
            Assert.Equal("40001233 - Ngô Thị Hoa", Assert.Single(list.VisitMainItemViewModels).CodeName);

            // Filtering again by entry 3, a type no seeded visit of vnsales has, leaves the list
            // hidden.
            Pick(phone.Play("run FilterCommand"), "ChooseTypeOfVisitCommand", 3).Play("run ApplyFilterCommand");
            Assert.False(list.IsVisitListShown);
        }

        [Fact]
        public void D4_D6_CreateAVisitOfAnotherTypeThenEditIt()
        {
            // The first CreateVisitCommand opens the form and the second submits it empty, which
            // stops at the customer check.
            using var phone = OnVisits("vnsales", "Sales123").Play("run SeeMoreCommand", "run CreateVisitCommand", "run CreateVisitCommand");
            Assert.True(phone.Saw("toast: Please choose a customer"));

            // Setting SearchCode starts the delayed customer search, and its results arrive on the
            // popup later.
            phone.Play("run ChooseCustomerCommand", "set SearchCode Hoa");
            var popup = (PopupSelectCustomerViewModel)phone.Top;
            // Polls up to 50 times at 100 ms, about 5 s, until the results list is no longer null.
            for (var i = 0; i < 50 && popup.SelectCustomerItemViewModels == null; i++)
            {
                Thread.Sleep(100); // the search waits 0.9 s after the last key
            }

            // Chooses the first customer found, then a start date three days from today, passed to
            // DoneCalendarCommand as yyyy-MM-dd.
            phone.Play("run SelectCustomerItemViewModels[0].ItemClickCommand", "run OkClickCommand",
                "run SelectStartDateCommand", "run DateSelectedCommand", $"run DoneCalendarCommand {DateTime.Today.AddDays(3):yyyy-MM-dd}");
            // Entry 3 is the type that takes free text, filled in through VisitTypeOtherText next.
            Pick(phone, "ChooseTypeOfVisitCommand", 3);
            // Reason entry 1 appears later on the detail as "Nhận đơn hàng mới". Location is left
            // empty so that this submit stops at the place check.
            Pick(phone, "ReasonOfVisitCommand", 1).Play("set VisitTypeOtherText Khảo sát trại", "set ContactPerson Chị Hoa", "run CreateVisitCommand");
            Assert.True(phone.Saw("toast: Please enter the place"));

            phone.Play("set Location Trại gà Đồng Nai", "run CreateVisitCommand");
            Assert.True(phone.Saw("toast: The visit was created"));
            var list = Assert.IsType<VisitListViewModel>(phone.Top);
            // At three days out, the new visit is expected second, after the seeded visit two days
            // out and before the one five days out.
            var created = list.VisitMainItemViewModels[1];
            // TypeOfVisit shows the free text typed for the visit, not the name of the type entry.
            Assert.Equal(("40001233 - Ngô Thị Hoa", "Khảo sát trại"), (created.CodeName, created.TypeOfVisit));

            // Editing saves through the same CreateVisitCommand, and afterwards the detail screen
            // is on top.
            phone.Play("run VisitMainItemViewModels[1].ItemClickCommand", "run EditVisitCommand", "set Location Cửa hàng Biên Hòa", "run CreateVisitCommand");
            Assert.True(phone.Saw("toast: The visit was updated"));
            var detail = Assert.IsType<VisitDetailViewModel>(phone.Top);
            Assert.Equal(("Cửa hàng Biên Hòa", "Khảo sát trại", "Nhận đơn hàng mới"), (detail.Location, detail.VisitTypeDisplay, detail.VisitReasonDisplay));
        }

        [Fact]
        public void D7_DetailShowsReportAndFeedbackAndTheButtonsOfItsStatus()
        {
            // The first upcoming visit has no report, so its detail shows the delete, edit and
            // update buttons and no report section.
            using var phone = OnVisits("vnsales", "Sales123").Play("run VisitMainItemViewModels[0].ItemClickCommand");
            var visit = Assert.IsType<VisitDetailViewModel>(phone.Top);
            Assert.True(visit.IsDeleteEditAndUpdateShown);
            Assert.False(visit.IsHasReportInfo);

            // After going back to the dashboard, report item 2 is the Approved one, which shows
            // its status, feedback text and the feedback author.
            phone.Play("back", "run ReportMainItemViewModels[2].ItemClickCommand");
            var approved = Assert.IsType<VisitDetailViewModel>(phone.Top);
            Assert.Equal(("Approved", "Tốt, theo dõi đơn hàng.", "Hoàng Văn Em"), (approved.StatusText, approved.FeedBackContent, approved.FeedBackBy));
            // An approved report only offers its history; the delete, edit and update buttons are
            // hidden.
            Assert.True(approved.IsOnlyReportHistoryShown);
            Assert.False(approved.IsDeleteEditAndUpdateShown);
        }

        [Fact]
        public void D8_DeleteAVisit()
        {
            // The command name DeleteVisistCommand is used as the view model spells it, and OK
            // confirms the delete prompt.
            using var phone = OnVisits("vnsales", "Sales123").Play("run VisitMainItemViewModels[0].ItemClickCommand", "run DeleteVisistCommand", "run OkClickCommand");

            Assert.True(phone.Saw("toast: The visit was deleted"));
            var main = Assert.IsType<VisitMainViewModel>(phone.Top);
            // Only one of the two upcoming visits is left.
            Assert.Equal("40001233 - Ngô Thị Hoa", Assert.Single(main.VisitMainItemViewModels).CodeName);
        }

        [Fact]
        public void D9_D15_D10_D11_ReportWithAFileIsSentThenTheManagerApprovesIt()
        {
            using var phone = OnVisits("vnsales", "Sales123").Play("run ReportMainItemViewModels[0].ItemClickCommand", "run UpdateReportCommand");
            Assert.IsType<UpdateReportViewModel>(phone.Top);
            // Phone.File gives a local path, used both for "pick" and for reading the bytes back
            // below.
            var farm = Phone.File("farm.png");
            phone.Play("run AttachPhotoCommand", "pick " + farm);
            phone.Play("set Result Khách đặt 3 tấn cám gà", "run UpdateReportCommand");
            Assert.True(phone.Saw("toast: The report was updated"));

            // Logs in as the manager of vnsales; menu index 0 is Visits for managers.
            LogOutAndIn(phone, "vnmanager", "Manager123", 0).Play("run SeeMoreReceivedReportCommand");
            var received = Assert.IsType<MyReceivedReportListViewModel>(phone.Top);
            // The count is "(2)": the seeded Sent report plus the one just sent. Index 0 is the
            // new one, as its content checked below shows.
            Assert.Equal(("(2)", "New"), (received.NewReceivedReportCount, received.ReceivedReportMainItemViewModels[0].StatusText));

            phone.Play("run ReceivedReportMainItemViewModels[0].ItemClickCommand");
            var detail = Assert.IsType<VisitDetailViewModel>(phone.Top);
            Assert.Equal(("Khách đặt 3 tấn cám gà", "farm.png"), (detail.ReportContent, detail.AttachFileItemViewModels.Single().FileName));
            // On a received report the manager sees only the feedback action.
            Assert.True(detail.IsOnlyFeedbackShown);
            phone.Play("run AttachFileItemViewModels[0].OpenFileCommand");
            // Opening the attachment sets MasterViewModel.Instance.CurrentFileUrl. Downloading it
            // must give exactly the bytes of the local file.
            Assert.Equal(System.IO.File.ReadAllBytes(farm), phone.Download(MasterViewModel.Instance.CurrentFileUrl));

            // Sending with no response text stops at the response check.
            phone.Play("run FeedbackCommand", "run SendCommand");
            Assert.True(phone.Saw("toast: Please enter the response"));
            // ApprovedCommand picks the decision and Result holds the response text. After
            // sending, the history popup is opened.
            phone.Play("run ApprovedCommand", "set Result Tốt", "run SendCommand", "run ShowHistoryCommand");
            Assert.True(phone.Saw("toast: The report was approved"));
            var history = Assert.IsType<PopupVisitReportHistoryViewModel>(phone.Top).VisitReportHistoryItemViewModels;
            // The history lists the two managers' answers by name, in this order.
            Assert.Equal(new[] { "Hoàng Văn Em", "Phạm Thị Dung" }, history.Select(x => x.SaleManagerName));
        }

        [Fact]
        public void D9_AReportNeedsContentANextVisitNotBeforeTodayAndFilesUpTo10Mb()
        {
            // The first UpdateReportCommand opens the form and the second submits it with no
            // content.
            using var phone = OnVisits("vnsales", "Sales123").Play("run ReportMainItemViewModels[0].ItemClickCommand", "run UpdateReportCommand", "run UpdateReportCommand");
            Assert.True(phone.Saw("toast: Please enter the content"));

            // A next visit dated yesterday is refused, and the form stays open.
            phone.Play("set Result Đã gặp khách", "run SelectNextVisitDateCommand", $"run DoneCalendarCommand {DateTime.Today.AddDays(-1):yyyy-MM-dd}", "run UpdateReportCommand");
            Assert.True(phone.Saw("toast: The next visit must be after today"));
            var report = Assert.IsType<UpdateReportViewModel>(phone.Top);

            // The file is 10 × 1024 × 1024 + 1 = 10,485,761 bytes and has an .mp4 name; it is
            // refused with the wrong-type toast.
            phone.Play("run AttachCommand", "pick " + Phone.File("video.mp4", new byte[(10 * 1024 * 1024) + 1]));
            Assert.True(phone.Saw("toast: Wrong file type"));
            // The attachment list may be null when nothing was attached, so null counts as empty.
            Assert.Empty(report.AttachFileItemViewModels ?? new());
        }

        [Fact]
        public void D11_AVisitWithoutReportHasNoHistory()
        {
            // This visit has no report, so asking for its history only gives a toast.
            using var phone = OnVisits("vnsales", "Sales123").Play("run VisitMainItemViewModels[0].ItemClickCommand", "run ShowHistoryCommand");

            Assert.True(phone.Saw("toast: No report history yet"));
            // Waits up to 5 s, in 100 ms steps, while the history popup is still on top.
            for (var i = 0; i < 50 && phone.Top is PopupVisitReportHistoryViewModel; i++)
            {
                Thread.Sleep(100); // the popup closes itself after 3 s
            }

            Assert.IsType<VisitDetailViewModel>(phone.Top);
        }

        [Fact]
        public void D12_D13_D14_MyReportsFilteredByStatus()
        {
            using var phone = OnVisits("vnsales", "Sales123").Play("run SeeMoreReportCommand");
            var list = Assert.IsType<MyReportListViewModel>(phone.Top);
            // My reports come in status order: not updated yet, sent, approved, rejected.
            Assert.Equal(new[] { "Not updated yet", "Sent", "Approved", "Rejected" }, list.VisitMainItemViewModels.Select(x => x.StatusText));

            phone.Play("run FilterCommand", "run ChooseReportStatusCommand");
            // The status popup offers five entries.
            Assert.Equal(5, ((PopupReportStatusViewModel)phone.Top).DropdownItemViewModels.Count);
            // Entry 3 selects Approved; one criterion gives FilterAmount 1 and leaves a single
            // report.
            phone.Play("run DropdownItemViewModels[3].ItemClickCommand", "run OkClickCommand", "run ApplyFilterCommand");
            Assert.Equal((1, "Approved"), (list.FilterAmount, Assert.Single(list.VisitMainItemViewModels).StatusText));
        }

        [Fact]
        public void D16_ManagerFiltersReceivedReportsBySalesmanAndStatus()
        {
            // Filters the received list by a salesman, entry 1, and a status, entry 1.
            using var phone = OnVisits("vnmanager", "Manager123", 0).Play("run SeeMoreReceivedReportCommand", "run FilterCommand");
            Pick(phone, "ChooseSalemanCommand", 1);
            Pick(phone, "ChooseReportStatusCommand", 1).Play("run ApplyFilterCommand");

            var list = Assert.IsType<MyReceivedReportListViewModel>(phone.Top);
            // Two criteria give FilterAmount 2, and only one New report matches both.
            Assert.Equal(2, list.FilterAmount);
            Assert.Equal("New", Assert.Single(list.ReceivedReportMainItemViewModels).StatusText);
        }

        [Fact]
        public void OnlySalesStaffHaveVisitsAndOnlyTheSalesmansManagerAnswersASentReportOnce()
        {
            // The customer's menu, found at the bottom of the presenter stack, must have no Visit
            // item.
            using var phone = new Phone().LogIn("vncustomer", "Customer123");
            Assert.DoesNotContain(((MasterViewModel)Host.Presenter.Stack[0]).MenuItemViewModels, x => x.MenuType == EvbeNex.Core.Enums.MenuType.Visit);

            // The same body, a fixed seeded visit id with content "ok", is posted three times
            // below, so the order of the calls matters.
            var sent = "{\"VisitId\":\"0d000000-0000-4000-8000-000000000004\",\"Content\":\"ok\"}";
            // A customer may not create a visit and gets 403.
            Assert.Equal(403, Post("vncustomer", "Customer123", "createvisit", "{\"Participants\":null,\"ProUserContactText\":null}"));
            // A manager who does not answer this salesman gets 404.
            Assert.Equal(404, Post("cammanager", "Manager123", "approvereport", sent));
            // The salesman's own manager approves once and gets 200. The reject that follows then
            // gets 400, because the report is already answered.
            Assert.Equal(200, Post("vnmanager", "Manager123", "approvereport", sent));
            Assert.Equal(400, Post("vnmanager", "Manager123", "rejectreport", sent));
        }

        /// <summary>
        /// Logs in over the API and posts to api/visit/…; the status answered
        /// </summary>
        private static int Post(string username, string password, string url, string json)
        {
            // Each call builds its own client, with the base address taken from the
            // EVBENEX_API_URL environment variable.
            var api = new HttpClient { BaseAddress = new Uri(Environment.GetEnvironmentVariable("EVBENEX_API_URL")) };
            // The password is sent as the lowercase hex MD5 of its UTF-8 bytes.
            var hash = Convert.ToHexString(System.Security.Cryptography.MD5.HashData(System.Text.Encoding.UTF8.GetBytes(password))).ToLowerInvariant();
            var login = api.PostAsync($"api/account/loginbyusername?username={username}&password={hash}", null).Result.Content.ReadAsStringAsync().Result;
            // The AccessToken field of the login reply goes into a request header of the same name
            // for the visit call.
            api.DefaultRequestHeaders.Add("AccessToken", Newtonsoft.Json.Linq.JObject.Parse(login)["AccessToken"].ToString());
            // The status code is returned as an int whether or not the request succeeded, which
            // lets the caller compare it with 403, 404 or 400.
            return (int)api.PostAsync("api/visit/" + url, new StringContent(json, System.Text.Encoding.UTF8, "application/json")).Result.StatusCode;
        }
    }
}
