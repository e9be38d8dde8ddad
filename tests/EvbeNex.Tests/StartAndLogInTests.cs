using EvbeNex.Core.ViewModels;
using EvbeNex.Core.ViewModels.Accounts;
using EvbeNex.Core.ViewModels.Settings.AccountInfos;
using EvbeNex.Shared.Enums;
using Xunit;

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
            Assert.IsType<MasterViewModel>(phone.Top);

            phone.Relaunch();
            Assert.IsType<MasterViewModel>(phone.Top);
            Assert.NotEmpty(((MasterViewModel)phone.Top).MenuItemViewModels);
        }

        [Fact]
        public void A5_WrongPasswordShowsTheAppsMessageAndStaysOnLogIn()
        {
            using var phone = new Phone();
            phone.Play("tap camSelectBtn").LogIn("camcustomer", "Wrong1234");

            Assert.Equal(Country.CAM, Assert.IsType<LoginViewModel>(phone.Top).SelectedCountry);
            Assert.False(phone.Saw("MasterViewModel"));
            Assert.True(phone.Saw("toast:"));
        }

        [Fact]
        public void A6_GuestsLogInByUsernameAndByPhone()
        {
            using (var phone = new Phone())
            {
                phone.Play("run GuestLoginByUsernameCommand");
                Assert.IsType<MasterViewModel>(phone.Top);
            }

            using (var phone = new Phone())
            {
                phone.Play("run GuestLoginByPhoneNumberCommand");
                Assert.IsType<MasterViewModel>(phone.Top);
            }
        }

        [Fact]
        public void NavigationSendsABaseViewModelToTheClassOfTheUsersCountry()
        {
            using (var phone = new Phone())
            {
                phone.LogIn("camcustomer", "Customer123").Play("run AccountInfoClickCommand");
                Assert.IsType<CamAccountInfoViewModel>(phone.Top);
            }

            using (var phone = new Phone())
            {
                phone.LogIn("vncustomer", "Customer123").Play("run AccountInfoClickCommand");
                Assert.IsType<VietAccountInfoViewModel>(phone.Top);
            }
        }
    }
}
