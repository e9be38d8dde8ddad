/*
 * Tests of videos, news, search, tutorials and the news web API, each driven through a logged-in
 * Phone and, in some tests, with the app switched to Vietnamese first. Helpers open the news home
 * from the left menu and read the last message handed to the share plugin. Paging is checked as a
 * full first page followed by the remaining items after ScrollToBottomCommand. A share link is fed
 * back to UniversalLinkClickHandler to open the same article again, and a direct HttpClient with
 * and without the session token checks the status codes the news endpoints return.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.ViewModels;
using EvbeNex.Core.ViewModels.NewsCore;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Core.ViewModels.VideoCore;
using MvvmCross;
using Plugin.Share;
using Plugin.Share.Abstractions;
using Xunit;

namespace EvbeNex.Tests
{
    public class NewsJobsTests
    {
        /// <summary>
        /// The share plugin is the recording ShareImplementation; Last throws when nothing has been
        /// shared yet.
        /// </summary>
        private static ShareMessage LastShared => ((ShareImplementation)CrossShare.Current).Shared.Last();

        /// <summary>
        /// Logged in, the app switched to Vietnamese from the left menu
        /// </summary>
        private static Phone InVietnamese(string username = "vncustomer", string password = "Customer123")
            => new Phone().LogIn(username, password).Play("on MasterViewModel run VnClickCommand");

        /// <summary>
        /// Opens the news item of the left menu, index 1 by default (the vnsales test passes 2),
        /// and runs LoadDataCommand so the lists are filled before the caller reads them.
        /// </summary>
        private static NewsMainViewModel NewsHome(Phone phone, int newsMenuIndex = 1)
        {
            phone.Play($"on MasterViewModel run MenuItemViewModels[{newsMenuIndex}].ItemClickCommand", "run LoadDataCommand");
            return (NewsMainViewModel)phone.Top;
        }

        [Fact]
        public void C18_VideosListTenThumbnailsThenTheNextPageAndOpenOne()
        {
            // Play returns the same Phone, so the using statement still disposes it and stops its
            // server.
            using var phone = InVietnamese().Play("on MasterViewModel run VideoClickCommand");
            var list = (VideoListViewModel)phone.Top;
            Assert.Equal(10, list.VideoItemViewModels.Count);
            Assert.Equal("https://img.youtube.com/vi/dQw4w9WgXcQ/0.jpg", list.VideoItemViewModels[0].ImagePath);

            phone.Play("run ScrollToBottomCommand");
            // Scrolling adds the one remaining video to the first ten.
            Assert.Equal(11, list.VideoItemViewModels.Count);

            phone.Play("run VideoItemViewModels[10].ItemClickCommand");
            Assert.Equal("Tổng kết năm 2026", ((VideoDetailViewModel)phone.Top).VideoTitle);
        }

        [Fact]
        public void C19_C20_VideoDetailsShareTheYoutubeLinkAndPlayFullScreen()
        {
            // This account has not switched language, so titles and descriptions are in English.
            using var phone = new Phone().LogIn("camsales", "Sales123").Play("on MasterViewModel run VideoClickCommand", "run VideoItemViewModels[1].ItemClickCommand");
            var video = (VideoDetailViewModel)phone.Top;
            Assert.Equal("Mixing feed for piglets", video.VideoTitle);
            Assert.Equal("Video: Mixing feed for piglets.", video.VideoDescription);
            Assert.Equal("https://img.youtube.com/vi/kJQP7kiw5Fk/0.jpg", video.YoutubeImage);

            phone.Play("run ShareCommand");
            // The shared link is the watch page for the same id as the thumbnail.
            Assert.Equal("https://www.youtube.com/watch?v=kJQP7kiw5Fk", LastShared.Url);

            // Tapping the image view opens full-screen playback carrying only the id.
            phone.Play("tap videoImage");
            Assert.Equal("kJQP7kiw5Fk", ((VideoFullScreenViewModel)phone.Top).YoutubeId);
        }

        [Fact]
        public void C21_NewsHomeShowsTheLiveWarningsAndTheTwoTopicsOfTheLanguage()
        {
            using var phone = InVietnamese();
            var home = NewsHome(phone);
            Assert.Equal(2, home.NewsWarningItemViewModels.Count);   // the expired warning is not shown
            Assert.True(home.HasWarnings);
            Assert.Equal(new[] { "TIN EVBENEX", "THỊ TRƯỜNG" }, home.NewsMainItemViewModels.Select(x => x.TopicName));
            // Each topic shows its own number of items: five in the first and three in the second.
            Assert.Equal(new[] { 5, 3 }, home.NewsMainItemViewModels.Select(x => x.NewsItemViewModels.Count));

            // Switching to English relabels the topics on the same home, and only one warning has
            // an English version.
            phone.Play("on MasterViewModel run EnClickCommand");
            Assert.Equal(new[] { "EVBENEX NEWS", "MARKET" }, home.NewsMainItemViewModels.Select(x => x.TopicName));
            Assert.Equal("Warning: African swine fever in Dong Nai", home.NewsWarningItemViewModels.Single().NewsTitle);
        }

        [Fact]
        public void C22_SearchSuggestsTitlesFindsWithoutTonesAndKeepsTheKeyword()
        {
            using var phone = InVietnamese("vnsales", "Sales123");
            var home = NewsHome(phone, 2);
            Assert.Equal(new[] { "giá heo", "heo con", "vắc xin", "cám cá" }, home.MostSearchedViewModels.Select(x => x.Keyword));

            // The search box must be focused before suggestions appear; typing the keyword without
            // tones still matches the toned title.
            phone.Play("on MasterViewModel run FocusSearchCommand true", "on MasterViewModel set SearchKey gia heo");
            Assert.Equal("Giá heo hơi tăng nhẹ đầu tháng 12", home.SearchSuggestionsViewModels.Single().Keyword);

            // Only TriggerSearchCommand runs the search and stores the keyword, placing it first
            // in history.
            phone.Play("on MasterViewModel set SearchKey heo", "on MasterViewModel run TriggerSearchCommand");
            Assert.Equal(4, home.SearchResultViewModels.Count);
            Assert.Equal("heo", home.SearchHistoryViewModels[0].Keyword);

            // Tapping a most-searched keyword searches it at once.
            phone.Play("run MostSearchedViewModels[2].ItemClickCommand");
            Assert.Equal("Hướng dẫn sử dụng vắc xin cho gà thịt", home.SearchResultViewModels.Single().NewsTitle);
            phone.Play("run SearchResultViewModels[0].ItemClickCommand");
            Assert.Equal("Hướng dẫn sử dụng vắc xin cho gà thịt", ((NewsDetailsViewModel)phone.Top).NewsTitle);
        }

        [Fact]
        public void C22_AKeywordThatMatchesNothingShowsNoResultAndABlankOneSearchesNothing()
        {
            using var phone = new Phone().LogIn("vncustomer", "Customer123");
            var home = NewsHome(phone);
            // A keyword of spaces only does not run a search, so the results area stays hidden.
            phone.Play("on MasterViewModel set SearchKey   ", "on MasterViewModel run TriggerSearchCommand");
            Assert.False(home.IsSearchResultsShown);

            phone.Play("on MasterViewModel set SearchKey tractor", "on MasterViewModel run TriggerSearchCommand");
            Assert.True(home.IsSearchResultsShown);
            // With no match the results area is shown, but the list is null rather than empty.
            Assert.Null(home.SearchResultViewModels);
        }

        [Fact]
        public void C23_C24_ATopicListsTenNewsThenTheRestAndOpensOne()
        {
            using var phone = InVietnamese();
            NewsHome(phone);
            // MoreCommand opens the full list of the first topic.
            phone.Play("run NewsMainItemViewModels[0].MoreCommand");
            var list = (NewsListViewModel)phone.Top;
            Assert.Equal(10, list.NewsItemViewModels.Count);

            phone.Play("run ScrollToBottomCommand");
            Assert.Equal(11, list.NewsItemViewModels.Count);   // the unpublished one is not listed

            // Index 10 is the eleventh item, available only after the second page has loaded.
            phone.Play("run NewsItemViewModels[10].ItemClickCommand");
            var article = (NewsDetailsViewModel)phone.Top;
            Assert.Equal("Ứng dụng EvbeNex có phiên bản mới", article.NewsTitle);
            Assert.Equal("<p>Đặt hàng nhanh hơn trên điện thoại.</p><p>Chi tiết xin liên hệ nhân viên kinh doanh EvbeNex.</p>", article.NewsContent);
            // The image is on a CMS host that Phone's hosts setting points at its own server.
            Assert.Equal("https://cms.example/uploads/news/2026/evb-11.jpg", article.NewsImageUrl);
        }

        [Fact]
        public void C24_C25_AFeaturedArticleIsReadAndSharedWithADeepLinkThatOpensItAgain()
        {
            using var phone = new Phone().LogIn("camcustomer", "Customer123");
            NewsHome(phone);
            // Opens the first warning, then shares it.
            phone.Play("run NewsWarningItemViewModels[0].ItemClickCommand", "run ShareCommand");
            Assert.Equal("Warning: African swine fever in Dong Nai", ((NewsDetailsViewModel)phone.Top).NewsTitle);
            Assert.Equal("Featured news: Warning: African swine fever in Dong Nai. Farms should disinfect their barns daily.", LastShared.Text);

            // After going back, the shared URL is handed to the link handler, which must reopen
            // that article.
            phone.Play("on MasterViewModel back", $"on MasterViewModel run UniversalLinkClickHandler {LastShared.Url}");
            Assert.Equal("Warning: African swine fever in Dong Nai", ((NewsDetailsViewModel)phone.Top).NewsTitle);
        }

        [Fact]
        public void C26_AnImageOfATutorialOpensFullScreenIsSavedToDownloadsAndClosed()
        {
            // Opens the support tab, its first tutorial, and an image clicked inside the
            // tutorial's web view.
            using var phone = new Phone().LogIn("vnfarmer", "Farmer123").Play(
                "on MasterViewModel run MenuItemViewModels[3].ItemClickCommand",
                "run SupportMainItemViewModels[0].TutorialItemViewModels[0].ItemClickCommand",
                "run InWebViewImageClicked https://cms.example/uploads/tutorials/11.jpg");
            var viewer = (PopupImageViewModel)phone.Top;
            Assert.Equal(1, viewer.ImagesQuantity);
            Assert.Equal("https://cms.example/uploads/tutorials/11.jpg", viewer.PopupImagePath1);

            // Tapping the download icon saves the image; CloseCommand then closes the viewer.
            phone.Play("tap IvDownload", "run CloseCommand");
            Assert.True(phone.Saw("toast: The image was saved"));
            // The device directory is new for each Phone, so exactly one file means this download
            // only.
            Assert.Single(Directory.GetFiles(Path.Combine(Environment.GetEnvironmentVariable("ANDROID_DEVICE_DIR"), "sdcard", "Download", "Evbenex")));
            // Closing the viewer must show the title bar again.
            Assert.False(MasterViewModel.Instance.IsTitleBarHidden);
            Assert.IsNotType<PopupImageViewModel>(phone.Top);
        }

        [Fact]
        public void NewsUrlsNeedALiveTokenAKnownLanguageAndTopicAndServeOnlyPublishedNews()
        {
            using var phone = new Phone().LogIn("vncustomer", "Customer123");
            var http = new HttpClient { BaseAddress = new Uri(Environment.GetEnvironmentVariable("EVBENEX_API_URL")) };
            // Without the AccessToken header the endpoint refuses the request.
            Assert.Equal(HttpStatusCode.Unauthorized, http.GetAsync("api/news/alltopicsbylanguage?language=English").Result.StatusCode);

            // Reuses the token of the session the app just logged in with.
            http.DefaultRequestHeaders.Add("AccessToken", Mvx.IoCProvider.Resolve<IDataModel>().Token);
            Assert.Equal(HttpStatusCode.BadRequest, http.GetAsync("api/news/alltopicsbylanguage?language=Klingon").Result.StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, http.GetAsync($"api/news/allnewsbytopic?topicid={Guid.NewGuid()}&from=0&to=5").Result.StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, http.GetAsync("api/news/search?keyword=&page=0&language=English").Result.StatusCode);
            // Each string already holds the topic id followed by "&id=" and the article id, so
            // both parameters are appended in one go.
            foreach (var hidden in new[] { "a30c6e40-773d-4f8d-b2c0-4d276c26625b&id=0e7a0000-0000-4000-8000-000000000003", "1574f424-bd6a-494e-ac42-a025e6f0fe85&id=0e7a0000-0000-4000-8000-000000000015" })
            {
                Assert.Equal(HttpStatusCode.NotFound, http.GetAsync("api/news/getnewsbyid?topicid=" + hidden).Result.StatusCode);   // expired, unpublished
            }
        }
    }
}
