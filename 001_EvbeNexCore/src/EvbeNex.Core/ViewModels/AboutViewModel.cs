/*
 * Backs the About screen. Initialize fetches about information from IAboutService and falls back
 * to the copy saved by AppDataLoader. It stores the result in both DataModel and the saved data,
 * then fills the bindable text properties from DataModel. It compares the installed version with
 * the latest published one to choose between a "current version" label and a "latest version"
 * label. The commands either open the question screen, which needs a logged-in user, or set
 * GoToStore so the view can react to it.
 */
using System.Globalization;
using System.Linq.Expressions;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers.Interface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Support;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Helpers;
using MvvmCross;
using MvvmCross.Commands;
using System;
using System.Threading.Tasks;
using EvbeNex.Core.Services.Inteface;
using MvvmCross.Plugin.Messenger;

namespace EvbeNex.Core.ViewModels
{
    public class AboutViewModel : ChildDetailViewModel
    {
        private MvxCommand _updateNewVersion;
        private bool _isShowSendQuestion = true;
        private MvxCommand _listQuestionCommand;
        private string _currentVersion;
        private string _aboutEvbeNexAppText;
        private string _versionTextValue;
        private string _contactInfoTextValue;
        private string _phoneTextValue;
        private string _faxTextValue;
        private string _emailTextValue;
        private bool _isShowVelveniaLogo;
        private bool _isLatestVersion;
        private bool _gotoStore;
        private readonly IAboutService _aboutService;

        public string AboutScreenHeaderText => Strings["AboutScreenHeaderText"];
        public string VersionText => Strings["VersionText"];
        public string ReleasedDayText => Strings["ReleasedDayText"];
        public string ContactInfoText => Strings["ContactInfoText"];
        public string PhoneText => Strings["PhoneText"];
        public string FaxText => Strings["FaxText"];
        public string EmailText => Strings["EmailText"];
        public string UpdateVersion => Strings["UpdateVersion"];

        /// <summary>
        /// The release day is formatted in the Vietnamese long form through ConvertDate, and the
        /// result is empty when no about information has been loaded.
        /// </summary>
        public string ReleaseDay => DataModel.AboutInformation == null ? string.Empty : ConvertDate(DataModel.AboutInformation.ReleaseDay);
        public string LatestVerion => Strings["LatestVerion"];
        public string SenQuestionToEvbenex => Strings["SenQuestionToEvbenex"];

        /// <summary>
        /// Both commands are created on first access and then cached in their backing fields.
        /// </summary>
        public MvxCommand UpdateNewVersion => _updateNewVersion ?? (_updateNewVersion = new MvxCommand(OnUpdateNewVersion));

        public MvxCommand ListQuestionCommand => _listQuestionCommand ?? (_listQuestionCommand = new MvxCommand(OnListQuestionCommand));

        public string CurrentVersion
        {
            get { return _currentVersion; }
            // SetProperty already raises a change when the value differs; the extra
            // RaisePropertyChanged raises it again, even when the value is unchanged.
            set
            {
                SetProperty(ref _currentVersion, value);
                RaisePropertyChanged(() => CurrentVersion);
            }
        }

        public string AboutEvbeNexAppText
        {
            get => _aboutEvbeNexAppText;
            set => SetProperty(ref _aboutEvbeNexAppText, value);
        }

        public string VersionTextValue
        {
            get => _versionTextValue;
            set => SetProperty(ref _versionTextValue, value);
        }

        public string ContactInfoTextValue
        {
            get => _contactInfoTextValue;
            set => SetProperty(ref _contactInfoTextValue, value);
        }

        public string PhoneTextValue
        {
            get => _phoneTextValue;
            set => SetProperty(ref _phoneTextValue, value);
        }

        public string FaxTextValue
        {
            get => _faxTextValue;
            set => SetProperty(ref _faxTextValue, value);
        }

        public string EmailTextValue
        {
            get => _emailTextValue;
            set => SetProperty(ref _emailTextValue, value);
        }


        public bool IsShowVelveniaLogo
        {
            get => _isShowVelveniaLogo;
            set
            {
                SetProperty(ref _isShowVelveniaLogo, value);
                RaisePropertyChanged(() => IsShowVelveniaLogo);
            }
        }

        public bool IsShowSendQuestion
        {
            get => _isShowSendQuestion;
            set
            {
                SetProperty(ref _isShowSendQuestion, value);
                RaisePropertyChanged(() => IsShowSendQuestion);
            }
        }

        public bool IsLatestVersion
        {
            get => _isLatestVersion;
            set
            {
                SetProperty(ref _isLatestVersion, value);
                RaisePropertyChanged(() => IsLatestVersion);
            }
        }

        /// <summary>
        /// The setter raises a change on every assignment, so each tap on update notifies the view
        /// even when GoToStore is already true.
        /// </summary>
        public bool GoToStore
        {
            get => _gotoStore;
            set
            {
                _gotoStore = value;

                RaisePropertyChanged(() => GoToStore);
            }
        }




        public string VelveniaIntroductionText => Strings["VelveniaIntroductionText"];

        public AboutViewModel(IAboutService aboutService)
        {
            _aboutService = aboutService;
            // DataModel.CurrentUser must be non-null when this is constructed; only customers see
            // the send-question option.
            IsShowSendQuestion = DataModel.CurrentUser.Role == UserRole.Customer;
        }

        /// <summary>
        /// Loads the latest about information (the saved one when it cannot be loaded), then shows it
        /// </summary>
        public override async Task Initialize()
        {
            await base.Initialize();
            // A null result from the service falls back to the saved copy; if both are null,
            // nothing is stored and the display shows empty values.
            var about = await _aboutService.GetAboutScreenInfo() ?? AppDataLoader.AppData.AboutInformation;
            if (about != null)
            {
                // Both the in-memory model and the saved data are updated, so the saved data can
                // serve as the fallback on a later visit.
                DataModel.UpdateAboutScreenInformation(about);
                AppDataLoader.UpdateAboutInformation(about);
            }

            ShowAboutInformation();
        }

        private void ShowAboutInformation()
        {
            AboutEvbeNexAppText = DataModel.AboutInformation?.NameApp;
            ContactInfoTextValue = DataModel.AboutInformation?.ContactInformation;
            FaxTextValue = DataModel.AboutInformation?.Fax;
            PhoneTextValue = DataModel.AboutInformation?.Phone;
            EmailTextValue = DataModel.AboutInformation?.Email;
            IsShowVelveniaLogo = DataModel.AboutInformation?.IsShow ?? false;
            VersionTextValue = Mvx.IoCProvider.Resolve<IVersionHelper>().GetVersion();

            var latestVersion = DataModel.AboutInformation?.LatestVersion;
            // In a custom format, "/" is the culture's date separator, so the current culture
            // affects this output.
            var releaseDay = (DataModel.AboutInformation == null) ? "" : DataModel.AboutInformation.ReleaseDay.ToString("dd/MM/yyyy");
            // The installed version is the first argument here, so a result of 0 or more means the
            // installed version is at least as new; App.CheckAppVersion passes the two versions in
            // the opposite order.
            IsLatestVersion = VersionHelper.CompareVersion(VersionTextValue, latestVersion) >= 0;
            if (IsLatestVersion)
            {
                CurrentVersion = Strings["CurrentVersion"];
                return;
            }
            // The translated LatestVerion text receives the latest version as format argument 0
            // and the release day as argument 1.
            CurrentVersion = string.Format(Strings["LatestVerion"], latestVersion, releaseDay);
        }

        public override void OnActive()
        {
            base.OnActive();
            // The shared master header shows this screen's title in upper case and hides the
            // action icons that other screens may have turned on.
            MasterViewModel.Instance.Title = Strings["AboutScreenHeaderText"].ToUpper();
            MasterViewModel.Instance.IsUnreadAnswerIconShown = false;
            MasterViewModel.Instance.IsAddVisitIconShown = false;
            MasterViewModel.Instance.IsAddCustomerIconShown = false;
        }

        void OnListQuestionCommand()
        {
            // A guest is recognised by a phone number made of zeros or by the username "Guest";
            // such users get a message instead of navigation.
            if (DataModel.CurrentUser?.PhoneNumber == "0000000000" || DataModel.CurrentUser?.Username == "Guest")
            {
                MasterViewModel.Instance.ShowMessage(Strings["LoginRequired"]);
                return;
            }
            // The origin is recorded in the shared DataModel before navigating, so the question
            // screen can read where it was opened from.
            DataModel.JumpFromToQuestionView = JumpFromToQuestionView.AboutView;
            NavigationService.Navigate<QuestionNewViewModel>();
        }

        void OnUpdateNewVersion()
        {
            GoToStore = true;

        }

        private string ConvertDate(DateTime dt)
        {
            // The vi-VN culture makes month names Vietnamese whatever the app language is.
            var culture = new CultureInfo("vi-VN");
            return dt.ToString("dd MMMM, yyyy", culture);

        }

        /// <summary>
        /// Nothing is subscribed by this view model, so the override is empty.
        /// </summary>
        protected override void UnRegisterEvent()
        {
        }
    }
}
