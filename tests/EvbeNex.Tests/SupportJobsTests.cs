/*
 * Drives the support and knowledge-base screens end to end through the Phone harness, with one
 * test per job or rule. Customers ask and rate questions from their own list, while supporters
 * take, answer and filter their country's queue. C8_C9 chains both roles on one Phone through
 * SwitchUser, so the question a customer creates is the one the supporter handles. Tutorial tests
 * cover the knowledge home, topic lists, details, tags, favourites, filters and sharing. Positions
 * in lists, counts and page sizes all depend on the seeded data and on the order in which the
 * screens build their items.
 */
using System.IO;
using System.Linq;
using EvbeNex.Core.ViewModels;
using EvbeNex.Core.ViewModels.NewsCore;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Core.ViewModels.Support;
using EvbeNex.Core.ViewModels.Tools;
using EvbeNex.Shared.Enums;
using Plugin.Share;
using Plugin.Share.Abstractions;
using Xunit;

namespace EvbeNex.Tests
{
    /// <summary>
    /// Jobs C1–C17: support questions and answers, tutorials (the knowledge base)
    /// </summary>
    public class SupportJobsTests
    {
        /// <summary>
        /// Script line that opens the knowledge home from the shell's fourth menu item.
        /// </summary>
        private const string Knowledge = "on MasterViewModel run MenuItemViewModels[3].ItemClickCommand";
        /// <summary>
        /// Opens the full tutorial list of the second topic on the knowledge home.
        /// </summary>
        private const string PigFarming = "run SupportMainItemViewModels[1].SeeMoreCommand";

        /// <summary>
        /// Asserts the type of the top screen and returns it typed, so a wrong screen fails here
        /// instead of with a cast error later.
        /// </summary>
        private static T Top<T>(Phone phone) => Assert.IsType<T>(phone.Top);

        /// <summary>
        /// Back to the shell, log out through the account screen and log in as another user
        /// </summary>
        private static Phone SwitchUser(Phone phone, string username, string password)
        {
            // Presses back at most five times until the shell is on top. The bound stops a screen
            // that never returns to the shell from looping forever; the logout script is played
            // afterwards either way.
            for (var i = 0; i < 5 && !(phone.Top is MasterViewModel); i++)
            {
                phone.Play("back");
            }

            // Logout asks for confirmation, so OK must follow. The same Phone is returned, logged
            // in as the new user, so calls can be chained.
            return phone.Play("on MasterViewModel run AccountInfoClickCommand", "run LogoutCommand", "run OkClickCommand").LogIn(username, password);
        }

        #region questions

        [Fact]
        public void C3_CustomerSeesOnlyOwnQuestionsNewestFirstAndOpensOne()
        {
            // For a customer, the notification command opens the customer's own question list.
            using var phone = new Phone().LogIn("vncustomer", "Customer123").Play("on MasterViewModel run NotificationProCommand");

            var list = Top<QuestionsUserViewModel>(phone);
            // Only this customer's two questions are listed, with the newer one, still Received,
            // first.
            Assert.Equal(new[] { SupportStatus.Received, SupportStatus.Answered }, list.QuestionItemViewModels.Select(x => x.Status));
            Assert.Equal("Product: Grower pig feed 20kg", list.QuestionItemViewModels[1].Product);

            phone.Play("run QuestionItemViewModels[1].ItemClickCommand");
            var details = Top<QuestionDetailsUserViewModel>(phone);
            Assert.True(details.IsShowAnswer);
            // Only an answered question shows its answer.
            Assert.StartsWith("About 1.8", details.AnswerContent);
        }

        [Fact]
        public void C4_AskingAQuestionWithImagesStoresItAndListsIt()
        {
            using var phone = new Phone().LogIn("vncustomer", "Customer123").Play("on MasterViewModel run NotificationProCommand", "run SendQuestionCommand");
            Top<QuestionNewViewModel>(phone);
            // There are three attach taps: two pick a file, and the third pick names none and adds
            // nothing, so two images end up stored.
            phone.Play("tap addAttach", "pick " + Phone.File("cough.png"), "tap addAttach", "pick " + Phone.File("pen.png"), "tap addAttach", "pick");

            phone.Play("set QuestionContent My pigs cough at night, which feed helps?", "run OkClickCommand");

            Assert.True(phone.Saw("toast: The question was sent"));
            var list = Top<QuestionsUserViewModel>(phone);
            // The new question joins the two seeded ones at the top.
            Assert.Equal(3, list.QuestionItemViewModels.Count);
            phone.Play("run QuestionItemViewModels[0].ItemClickCommand");
            var details = Top<QuestionDetailsUserViewModel>(phone);
            Assert.Equal("My pigs cough at night, which feed helps?", details.Content);
            Assert.Equal(2, details.AttachedImagePath.Count);
            Assert.Equal("Sent", details.StatusText);
            // The image popup hides the shell title bar. Going back from the shell closes the
            // popup, returns to the same details instance and shows the bar again.
            phone.Play("run Image2ClickCommand");
            Assert.Equal(2, Top<PopupImageViewModel>(phone).ImagesQuantity);
            Assert.True(MasterViewModel.Instance.IsTitleBarHidden);
            phone.Play("on MasterViewModel back");
            Assert.Same(details, phone.Top);
            Assert.False(MasterViewModel.Instance.IsTitleBarHidden);
        }

        [Theory]
        [InlineData("set QuestionContent Hi", "The question must have 5 to 999 characters")]
        [InlineData("set QuestionContent  ", "Please enter the question")]
        [InlineData("set UserPhoneNumber 12ab", "The phone number is not valid")]
        [InlineData("set UserEmail an@", "The email is not valid")]
        public void AQuestionWithAWrongFieldIsNotSent(string line, string message)
        {
            using var phone = new Phone().LogIn("vncustomer", "Customer123").Play("on MasterViewModel run NotificationProCommand", "run SendQuestionCommand");
            // Sets valid content first, then the row's line overrides one field, so each case
            // fails for that field alone. The second row's whitespace-only content counts as
            // empty.
            phone.Play("set QuestionContent Which feed for piglets?", line, "run OkClickCommand");

            Assert.True(phone.Saw("toast: " + message));
            Top<QuestionNewViewModel>(phone);
            // A failed check keeps the form open and nothing is sent.
            Assert.False(phone.Saw("toast: The question was sent"));
        }

        [Fact]
        public void C5_TheAnswerIsRatedAndAQuestionNotAnsweredCannotBe()
        {
            using var phone = new Phone().LogIn("vncustomer", "Customer123").Play("on MasterViewModel run NotificationProCommand");
            // The newest question is not answered yet, so voting gives a toast and leaves the
            // rating at 0.
            phone.Play("run QuestionItemViewModels[0].ItemClickCommand", "run VoteCommand 2");
            Assert.True(phone.Saw("toast: Cannot rate"));
            Assert.Equal(0, Top<QuestionDetailsUserViewModel>(phone).RatingValue);

            // The expected rating is one more than the vote argument (3 gives 4 here, 4 gives 5 in
            // C8_C9). Refreshing and reopening confirms the rating was stored and not only shown.
            phone.Play("back", "run QuestionItemViewModels[1].ItemClickCommand", "run VoteCommand 3", "back", "run RefreshCommand", "run QuestionItemViewModels[1].ItemClickCommand");
            Assert.Equal(4, Top<QuestionDetailsUserViewModel>(phone).RatingValue);
        }

        [Fact]
        public void C6_SupporterSeesTheQueueOfTheCountryWithCountsPerStatus()
        {
            // For a supporter, the first menu item opens the country's question queue instead.
            using var phone = new Phone().LogIn("vnsupport", "Support123").Play("on MasterViewModel run MenuItemViewModels[0].ItemClickCommand");

            var queue = Top<QuestionsSupporterViewModel>(phone);
            Assert.Equal(4, queue.QuestionItemViewModels.Count);
            // The per-status counts (new 1, received 1, answered 2) add up to the four listed
            // questions.
            Assert.Equal((1, 1, 2), (queue.NewAmount, queue.ReceivedAmount, queue.AnsweredAmount));
            phone.Play("run QuestionItemViewModels[0].ItemClickCommand");
            Assert.Equal("Trần Thị Bình", Top<QuestionDetailsSupporterViewModel>(phone).FullNameValue);
        }

        [Fact]
        public void C7_SupporterFiltersByContentAndStatusThenResets()
        {
            using var phone = new Phone().LogIn("vnsupport", "Support123").Play("on MasterViewModel run MenuItemViewModels[0].ItemClickCommand", "run FilterCommand");
            // The content is typed in upper case and still matches lower-case text, so matching
            // ignores case. The status is chosen in a popup confirmed with OK and then applied.
            phone.Play("set FilterContentValue FEED", "run FilterItemViewModels[0].ItemClickCommand", "run FilterStatusItemViewModels[3].ItemClickCommand", "run OkClickCommand", "run ApplyFilterCommand");

            var queue = Top<QuestionsSupporterViewModel>(phone);
            // FilterAmount counts the active criteria: content and status give 2.
            Assert.Equal(2, queue.FilterAmount);
            Assert.Equal("How much grower feed should a 40 kg pig get each day?", Assert.Single(queue.QuestionItemViewModels).Content);

            // Reset brings back all four questions and clears the count.
            phone.Play("run ResetFilterCommand");
            Assert.Equal(4, queue.QuestionItemViewModels.Count);
            Assert.Equal(0, queue.FilterAmount);
        }

        [Fact]
        public void C8_C9_AQuestionAskedIsTakenOnAnsweredAndThenRatedByItsAsker()
        {
            using var phone = new Phone().LogIn("camcustomer", "Customer123").Play("on MasterViewModel run NotificationProCommand", "run SendQuestionCommand");
            // The asker picks the third region in the region popup; the supporter later sees it on
            // the question.
            phone.Play("run SelectRegionCommand", "run LocationItemViewModels[2].ItemClickCommand", "run OkClickCommand",
                "set QuestionContent Is the starter feed fine for ducks?", "run OkClickCommand");

            // The new question is first in the supporter's queue.
            SwitchUser(phone, "camsupport", "Support123").Play("on MasterViewModel run MenuItemViewModels[0].ItemClickCommand", "run QuestionItemViewModels[0].ItemClickCommand");
            var details = Top<QuestionDetailsSupporterViewModel>(phone);
            Assert.Equal("Is the starter feed fine for ducks?", details.Content);
            Assert.Equal("Battambang", details.RegionValue);
            // The first take, once confirmed, moves the question to Received and relabels the
            // button to answer it.
            phone.Play("run PickQuestionCommand", "run OkClickCommand");
            Assert.True(phone.Saw("toast: The question was taken"));
            Assert.Equal((SupportStatus.Received, "Answer the question"), (details.Status, details.Answered));

            // The same command now opens an empty answer popup. The ampersand in the answer checks
            // that the text survives storage and display unchanged.
            phone.Play("run PickQuestionCommand", "run OkClickCommand");
            Assert.True(Top<PopupAnswerUserViewModel>(phone).IsAnswerContentEmpty);
            phone.Play("set AnswerPopupContentText Yes, for two weeks & with water.", "run OkClickCommand");
            // After answering, the details show the answer and are disabled.
            Assert.Equal((SupportStatus.Answered, true, false), (details.Status, details.IsShowAnswer, details.Enabled));

            // Back as the asker, the answer is visible and rating succeeds without the "Cannot
            // rate" toast.
            SwitchUser(phone, "camcustomer", "Customer123").Play("on MasterViewModel run NotificationProCommand", "run QuestionItemViewModels[0].ItemClickCommand", "run VoteCommand 4");
            var asked = Top<QuestionDetailsUserViewModel>(phone);
            Assert.Equal(("Yes, for two weeks & with water.", 5), (asked.AnswerContent, asked.RatingValue));
            Assert.False(phone.Saw("Cannot rate"));
        }

        [Fact]
        public void C10_RateTheAppGoesToTheStore()
        {
            using var phone = new Phone().LogIn("vnfarmer", "Farmer123").Play("on MasterViewModel run RatingClickCommand");
            var popup = Top<PopupRateAppViewModel>(phone);

            // Accepting the popup opens the store page on the device and returns to the news home.
            phone.Play("run OkClickCommand");
            Assert.True(popup.GoToStore);
            Assert.True(phone.Saw("[device] opens http://play.google.com/store/apps/details?id=evbenex.droidapp"));
            Assert.IsType<NewsMainViewModel>(phone.Top);
        }

        #endregion

        #region tutorials

        [Fact]
        public void C1_KnowledgeHomeShowsASectionPerTopicWithUpToFiveTutorials()
        {
            using var phone = new Phone().LogIn("vncustomer", "Customer123").Play(Knowledge);

            var home = Top<SupportMainViewModel>(phone);
            // Each topic section holds at most five tutorials; the seeded topics give 2, 5 and 3.
            Assert.Equal(new[] { 2, 5, 3 }, home.SupportMainItemViewModels.Select(x => x.TutorialItemViewModels.Count));
            Assert.Equal("TOPIC: PIG FARMING", home.SupportMainItemViewModels[1].Category);
            Assert.Equal("KNOWLEDGE", MasterViewModel.Instance.Title);

            phone.Play("run SupportMainItemViewModels[2].TutorialItemViewModels[0].ItemClickCommand");
            Assert.Equal("Brooding day-old chicks", Top<TutorialDetailsViewModel>(phone).TutorialTitle);

            // Leaving and reopening the knowledge home still gives three sections, not duplicated
            // ones.
            phone.Play("back", "back", Knowledge);
            Assert.Equal(3, Top<SupportMainViewModel>(phone).SupportMainItemViewModels.Count);
        }

        [Fact]
        public void C2_ToolsOpenFromSupportButNotForGuests()
        {
            // A logged-in dealer reaches the tool screen from the knowledge home.
            using (var phone = new Phone().LogIn("camdealer", "Dealer123").Play(Knowledge, "run GoToToolScreenCommand"))
            {
                Top<ToolsViewModel>(phone);
            }

            // A guest stays on the knowledge home and gets the log-in toast.
            using (var phone = new Phone().Play("run GuestLoginByUsernameCommand", Knowledge, "run GoToToolScreenCommand"))
            {
                Top<SupportMainViewModel>(phone);
                Assert.True(phone.Saw("toast: Please log in"));
            }
        }

        [Fact]
        public void C11_ATopicsTutorialsPageByTen()
        {
            using var phone = new Phone().LogIn("vncustomer", "Customer123").Play(Knowledge, PigFarming);

            var list = Top<TutorialListViewModel>(phone);
            Assert.Equal("TOPIC: PIG FARMING", list.Topic);
            // The list pages by ten; the second page adds the remaining three, with the last
            // seeded tutorial at the end.
            Assert.Equal(10, list.TutorialItemViewModels.Count);
            phone.Play("run ScrollToBottomCommand");
            Assert.Equal(13, list.TutorialItemViewModels.Count);
            Assert.Equal("Transporting pigs to market", list.TutorialItemViewModels.Last().Title);
        }

        [Fact]
        public void C12_C13_FavouritesAreKeptPerUserAndListed()
        {
            using var phone = new Phone().LogIn("vncustomer", "Customer123").Play(Knowledge, PigFarming);
            var list = Top<TutorialListViewModel>(phone);
            // This user already has two favourites in the seed.
            Assert.Equal(2, list.FavouriteAmount);

            // Toggling the first tutorial adds a favourite and toggling the second removes one, so
            // the count stays at 2.
            phone.Play("run TutorialItemViewModels[0].FavoriteCommand", "run TutorialItemViewModels[1].FavoriteCommand");
            Assert.True(phone.Saw("toast: Added to favorites") && phone.Saw("toast: Removed from favorites"));
            Assert.Equal(2, list.FavouriteAmount);

            phone.Play("run FavoriteCommand");
            var favourites = Top<TutorialFavoriteListViewModel>(phone);
            // The favourites list spans topics, as its second title shows.
            Assert.Equal(new[] { "Choosing healthy piglets", "Layer feed and egg shells" }, favourites.TutorialItemViewModels.Select(x => x.Title));

            // Another user's favourites list is empty, so favourites are kept per user.
            SwitchUser(phone, "vnfarmer", "Farmer123").Play(Knowledge, PigFarming, "run FavoriteCommand");
            Assert.Empty(Top<TutorialFavoriteListViewModel>(phone).TutorialItemViewModels);
        }

        [Fact]
        public void C12_GuestsCannotFavourite()
        {
            using var phone = new Phone().Play("run GuestLoginByUsernameCommand", Knowledge, PigFarming, "run TutorialItemViewModels[0].FavoriteCommand");

            Assert.True(phone.Saw("toast: Please log in"));
            Assert.False(Top<TutorialListViewModel>(phone).TutorialItemViewModels[0].IsFavorite);
        }

        [Fact]
        public void C14_FilterByTitleAndTopicThenReset()
        {
            using var phone = new Phone().LogIn("vncustomer", "Customer123").Play(Knowledge, PigFarming, "run FavoriteCommand", "back", "run FilterCommand");
            // Sets title text plus a topic chosen from the second popup option. The two OKs
            // confirm the option popup and then the filter.
            phone.Play("set ProductNameText vaccination", "run FilterItemViewModels[0].ItemClickCommand", "run PopupToolsOptionViewModels[1].ItemClickCommand", "run OkClickCommand", "run OkClickCommand");

            var list = Top<TutorialListViewModel>(phone);
            // While filtering, the header shows FILTERING instead of the topic, and two criteria
            // are counted.
            Assert.Equal(("FILTERING", 2), (list.Topic, list.FilterAmount));
            Assert.Equal("Vaccination calendar for broilers", Assert.Single(list.TutorialItemViewModels).Title);

            phone.Play("run FilterCommand", "run ResetFilterCommand");
            // Reset brings back all 13 tutorials of the topic.
            Assert.Equal(13, list.TutorialItemViewModels.Count);
        }

        [Fact]
        public void C15_C16_ATutorialOpensWithItsTagsAndATagListsItsTutorialsByTen()
        {
            using var phone = new Phone().LogIn("vncustomer", "Customer123").Play(Knowledge, PigFarming, "run TutorialItemViewModels[0].ItemClickCommand");
            var details = Top<TutorialDetailsViewModel>(phone);
            Assert.Equal(new[] { "piglets", "pig" }, details.Tags);
            // The detail content is HTML with images; tapping one in the web view opens an image
            // popup.
            Assert.Contains("<img", details.TutorialDetailContent);

            phone.Play("run InWebViewImageClicked https://cms.example/uploads/tutorials/1.jpg");
            Top<PopupImageViewModel>(phone);
            // Tapping a tag view opens the tutorials with that tag, paged by ten; eleven exist for
            // the tapped tag.
            phone.Play("back", "tap tv_tag_1");
            var tagged = Top<TutorialTagListViewModel>(phone);
            Assert.Equal(10, tagged.TutorialItemViewModels.Count);
            phone.Play("run ScrollToBottomCommand");
            Assert.Equal(11, tagged.TutorialItemViewModels.Count);
        }

        [Fact]
        public void C17_ShareSendsTitleTextAndDeepLink()
        {
            using var phone = new Phone().LogIn("vncustomer", "Customer123").Play(Knowledge, "run SupportMainItemViewModels[0].TutorialItemViewModels[1].ItemClickCommand", "run ShareCommand");

            // The share implementation records each share. The last one must carry the tutorial
            // title, a text that starts with a fixed lead-in and the title, and a deep link ending
            // in two ids.
            var shared = ((ShareImplementation)CrossShare.Current).Shared.Last();
            Assert.Equal("How much to feed catfish", shared.Title);
            Assert.StartsWith("Knowledge from EvbeNex: How much to feed catfish.", shared.Text);
            Assert.EndsWith("/7a000000-0000-4000-8000-000000000003/7b000000-0000-4000-8000-000000000012", shared.Url);
        }

        #endregion
    }
}
