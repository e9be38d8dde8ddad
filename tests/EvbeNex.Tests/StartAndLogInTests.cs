/*
 * Covers app start and log in. A first launch shows LoginViewModel, and a log in leaves the shell
 * with the pro customer screen on the presenter stack. A relaunch with the saved token restores
 * that stack without logging in again. Further tests check a wrong password, both guest log ins,
 * and that the account info screen resolves to a class for the user's country.
 */
using System.Linq;
using EvbeNex.Core.ViewModels;
using EvbeNex.Core.ViewModels.Accounts;
using EvbeNex.Core.ViewModels.NewsCore;
using EvbeNex.Core.ViewModels.Settings.AccountInfos;
using EvbeNex.Shared.Enums;
using Xunit;
using Host = AndroidHost.Program;

namespace EvbeNex.Tests
{
    public class StartAndLogInTests
    {
        [Fact]
        public void A1_FirstStartShowsLogInAndAStartWithTheSavedTokenGoesToTheShell()
        {
            using var phone = new Phone();
            Assert.IsType<LoginViewModel>(phone.Top);

            phone.LogIn("vncustomer", "Customer123");
            // Stack names are listed from the bottom: the shell first, then the screen it opened.
            Assert.Equal(new[] { "MasterViewModel", "ProCustomerViewModel" }, Host.Presenter.Stack.Select(x => x.GetType().Name));

            // Relaunch does not call LogIn, so reaching the same stack relies on the saved token.
            phone.Relaunch();
            Assert.Equal(new[] { "MasterViewModel", "ProCustomerViewModel" }, Host.Presenter.Stack.Select(x => x.GetType().Name));
            // The shell's menu is rebuilt after the relaunch as well.
            Assert.NotEmpty(((MasterViewModel)Host.Presenter.Stack[0]).MenuItemViewModels);
        }

        [Fact]
        public void A5_WrongPasswordShowsTheAppsMessageAndStaysOnLogIn()
        {
            using var phone = new Phone();
            // The country button is tapped before the failed log in, and the chosen country must
            // survive it.
            phone.Play("tap camSelectBtn").LogIn("camcustomer", "Wrong1234");

            Assert.Equal(Country.CAM, Assert.IsType<LoginViewModel>(phone.Top).SelectedCountry);
            Assert.False(phone.Saw("MasterViewModel"));
            // Only checks that some toast appeared, not its text.
            Assert.True(phone.Saw("toast:"));
        }

        [Fact]
        public void A6_GuestsLogInByUsernameAndByPhone()
        {
            using (var phone = new Phone())
            {
                phone.Play("run GuestLoginByUsernameCommand");
                // Both guest paths put the shell at the bottom of the stack and the news home on
                // top.
                Assert.IsType<MasterViewModel>(Host.Presenter.Stack[0]);
                Assert.IsType<NewsMainViewModel>(phone.Top);
            }

            using (var phone = new Phone())
            {
                phone.Play("run GuestLoginByPhoneNumberCommand");
                Assert.IsType<MasterViewModel>(Host.Presenter.Stack[0]);
                Assert.IsType<NewsMainViewModel>(phone.Top);
            }
        }

        [Fact]
        public void NavigationSendsABaseViewModelToTheClassOfTheUsersCountry()
        {
            using (var phone = new Phone())
            {
                // The same command opens a different account info class per country, as the two
                // blocks compare.
                phone.LogIn("camcustomer", "Customer123").Play("on MasterViewModel run AccountInfoClickCommand");
                Assert.IsType<CamAccountInfoViewModel>(phone.Top);
            }

            using (var phone = new Phone())
            {
                phone.LogIn("vncustomer", "Customer123").Play("on MasterViewModel run AccountInfoClickCommand");
                Assert.IsType<VietAccountInfoViewModel>(phone.Top);
            }
        }
    }
}
