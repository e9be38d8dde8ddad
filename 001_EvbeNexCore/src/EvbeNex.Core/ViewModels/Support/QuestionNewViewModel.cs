/*
 * A view model for a form that sends a new support question. The constructor fills the contact
 * fields from DataModel.CurrentUser, sets up a three-slot attachment array and starts a background
 * load of the shared location list. Prepare records the product the question is about, and the
 * region popup sets the region name and province id. On OK the input is validated and a
 * SupportRequest is sent. Any attachments are then uploaded under the id of the request that came
 * back. OnActive and ViewAppeared adjust the shared MasterViewModel chrome, such as the title,
 * cart, bottom menu and unread-answer icon.
 */
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Shared.Models;
using MvvmCross;
using MvvmCross.Commands;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace EvbeNex.Core.ViewModels.Support
{
    /// <summary>
    /// The ProductDto type argument is the navigation parameter that the framework hands to
    /// Prepare.
    /// </summary>
    public class QuestionNewViewModel : ChildDetailViewModel<ProductDto>
    {
        #region Readonly constants

        /// <summary>
        /// The services are injected through the constructor and never reassigned, so GetData is
        /// the only step that resolves IProvinceService from the container instead of using the
        /// injected field.
        /// </summary>
        private readonly ISupportService _supportService;
        private readonly IProvinceService _provinceService;
        private readonly IAttachmentService _attachmentService;

        #endregion

        #region Private fields

        private string _userFullName;
        private string _userPhoneNumber;
        private string _userAddress;
        private string _userEmail;
        private string _userRegion;
        /// <summary>
        /// Guid.Empty here stands for "no location" and is turned into null when the request is
        /// built in OnOkClickHandler.
        /// </summary>
        private Guid? _userProvinceId;
        private string _chosenProduct;
        /// <summary>
        /// This stays null unless Prepare receives a product with a non-empty Id, so a question can
        /// carry a product name without a product id.
        /// </summary>
        private Guid? _chosenProductId;
        /// <summary>
        /// Each slot holds one attachment, and a null slot is free; OnAddImagesCommand counts
        /// capacity by looking for nulls.
        /// </summary>
        private MemoryStream[] _attachmentStreams;
        private string _questionContent;
        private bool _isImagePickerShown;
        private AppColor _regionTextColor;
        private List<FilterOptionItemViewModel> _regionOptionItemSource;

        #endregion

        #region Constructors

        /// <summary>
        /// The call order matters: commands exist before any binding can use them. InitValues
        /// starts first, but it only runs up to its first await before the rest of the constructor
        /// continues.
        /// </summary>
        public QuestionNewViewModel(ISupportService supportService, IAttachmentService attachmentService, IProvinceService provinceService)
        {
            _supportService = supportService;
            _provinceService = provinceService;
            _attachmentService = attachmentService;

            InitCommands();
            // InitValues is async void, so the region name it looks up arrives later and
            // overwrites the value written to _userRegion a few lines below.
            InitValues();

            // Three null slots set the upper limit on attachments; changing the length changes the
            // limit that OnAddImagesCommand enforces.
            AttachmentStreamsValue = new MemoryStream[3];
            // This assigns the field directly, bypassing the UserRegion setter, so no placeholder
            // text, no text color and no change notification are applied here.
            _userRegion = DataModel.CurrentUser?.Location?.Name;
            GetData();
        }

        /// <summary>
        /// The framework calls this with the navigation parameter. Being async void, it does not
        /// make navigation wait. ChosenProduct is set even when the Id is Guid.Empty, in which case
        /// only the name is sent.
        /// </summary>
        public override async void Prepare(ProductDto product)
        {
            await Task.Factory.StartNew(() =>
            {
                if (product.Id != Guid.Empty)
                {
                    _chosenProductId = product.Id;
                }
                ChosenProduct = product.Name;
            });
        }
        private void GetData()
        {
            try
            {
                // The returned task is not awaited, so the constructor finishes at once and
                // DataModel.Locations fills in later on a pool thread.
                Task.Factory.StartNew(async () =>
                {
                    // The shared cache is loaded only when it is null; a loaded list, even an
                    // empty one, is never refreshed here.
                    if (DataModel.Locations == null)
                    {
                        DataModel.Locations = await Mvx.IoCProvider.Resolve<IProvinceService>().GetAll();
                    }
                });
            }
            catch (AggregateException)
            {
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Hides the bottom menu and the unread-answer icon for every origin view except
        /// CustomerProRequestView with isAppeared false. That single case restores both and
        /// switches the left icon back to the hamburger.
        /// </summary>
        private void ShowBottomBarAndFlyIcon(bool isAppeared = false)
        {
            switch (DataModel.JumpFromToQuestionView)
            {
                case JumpFromToQuestionView.QuestionUserView:
                case JumpFromToQuestionView.AboutView:
                case JumpFromToQuestionView.ToolsResultView:
                case JumpFromToQuestionView.ProductDetailsView:
                    MasterViewModel.Instance.IsBottomMenuShown = false;
                    MasterViewModel.Instance.IsUnreadAnswerIconShown = false;
                    break;
                case JumpFromToQuestionView.CustomerProRequestView:
                    // For this origin, appearing also sets the back icon and title, because this
                    // case changes the left icon and the other cases leave it alone.
                    if (isAppeared)
                    {
                        MasterViewModel.Instance.IsBottomMenuShown = false;
                        MasterViewModel.Instance.IsUnreadAnswerIconShown = false;

                        MasterViewModel.Instance.LeftIconType = MenuIcon.Back;
                        MasterViewModel.Instance.UpdateTitle("SendNewQuestionTitle");
                    }
                    else
                    {
                        MasterViewModel.Instance.IsBottomMenuShown = true;
                        MasterViewModel.Instance.IsUnreadAnswerIconShown = true;
                        MasterViewModel.Instance.LeftIconType = MenuIcon.Hamburger;
                    }
                    break;

                default:
                    MasterViewModel.Instance.IsBottomMenuShown = false;
                    MasterViewModel.Instance.IsUnreadAnswerIconShown = false;
                    break;
            }
        }

        #endregion 

        #region Public properties

        /// <summary>
        /// Labels are read from the localized Strings table on each access; the section headers are
        /// upper-cased with the current culture's rules.
        /// </summary>
        public string UserInfoLabel => Strings["UserInfoLabel"].ToUpper();
        public string FullNameLabel => Strings["FullName"];
        public string PhoneNumberLabel => Strings["Phone"];
        public string AddressLabel => Strings["Address"];
        public string EmailLabel => Strings["Email"];
        public string RegionLabel => Strings["Region"];
        public string ContentLabel => Strings["Content"].ToUpper();
        public string ContentPlaceholder => Strings["Content"];
        public string ProductLabel => Strings["Product"];
        public string AttachLabel => Strings["Attach"].ToUpper();
        public string AddImageLabel => Strings["AddImage"];
        public string NoAttachLabel => Strings["NoAttachment"];
        #region Container properties

        public string UserFullName
        {
            get => _userFullName;
            set
            {
                _userFullName = value;
                RaisePropertyChanged(() => UserFullName);
            }
        }
        public string UserPhoneNumber
        {
            get => _userPhoneNumber;
            set
            {
                _userPhoneNumber = value;
                RaisePropertyChanged(() => UserPhoneNumber);
            }
        }

        public string UserAddress
        {
            get => _userAddress;
            set
            {
                _userAddress = value;
                RaisePropertyChanged(() => UserAddress);
            }
        }
        public string UserEmail
        {
            get => _userEmail;
            set
            {
                _userEmail = value;
                RaisePropertyChanged(() => UserEmail);
            }
        }
        /// <summary>
        /// A null or empty value shows RegionLabel in placeholder color. For example, a lookup
        /// returning null makes the getter return the "Region" label text rather than null, while a
        /// real name is shown in dark gray.
        /// </summary>
        public string UserRegion
        {
            get => _userRegion;
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    _userRegion = value;
                    RegionTextColor = AppColor.DarkGray;
                }
                else
                {
                    _userRegion = RegionLabel;
                    RegionTextColor = AppColor.PlaceHolder;
                }
                RaisePropertyChanged(() => UserRegion);
            }
        }
        public Guid? UserProvinceId
        {
            get => _userProvinceId;
            set
            {
                _userProvinceId = value;
                RaisePropertyChanged(() => UserProvinceId);
            }
        }
        public string ChosenProduct
        {
            get => _chosenProduct;
            set
            {
                _chosenProduct = value;
                RaisePropertyChanged(() => ChosenProduct);
            }
        }
        /// <summary>
        /// Only replacing the whole array raises a change; writing a stream into one slot of the
        /// existing array does not notify bindings.
        /// </summary>
        public MemoryStream[] AttachmentStreamsValue
        {
            get => _attachmentStreams;
            set
            {
                _attachmentStreams = value;
                RaisePropertyChanged(() => AttachmentStreamsValue);
            }
        }
        public string QuestionContent
        {
            get => _questionContent;
            set
            {
                _questionContent = value;
                RaisePropertyChanged(() => QuestionContent);
            }
        }
        public bool IsImagePickerShown
        {
            get => _isImagePickerShown;
            set
            {
                _isImagePickerShown = value;
                RaisePropertyChanged(() => IsImagePickerShown);
            }
        }
        public AppColor RegionTextColor
        {
            get => _regionTextColor;
            set
            {
                _regionTextColor = value;
                RaisePropertyChanged(() => RegionTextColor);
            }
        }

        #endregion

        #region Object properties

        /// <summary>
        /// A plain auto-property without change notification, so bindings see only its value at the
        /// time they read it.
        /// </summary>
        public List<Location> Provinces { get; set; }
        public List<FilterOptionItemViewModel> RegionOptionItemSource
        {
            get => _regionOptionItemSource;
            set
            {
                _regionOptionItemSource = value;
                RaisePropertyChanged(() => RegionOptionItemSource);
            }
        }

        #endregion

        #endregion Public properties

        #region Commands

        public MvxCommand SelectRegionCommand { get; set; }
        public MvxCommand AddImagesCommand { get; set; }
        public MvxCommand AttachWrongFormatOrSizeErrorCommand { get; set; }

        /// <summary>
        /// When there is no current user, the province id becomes Guid.Empty and the lookup still
        /// runs with that id. Whatever name comes back, or null, goes through the UserRegion
        /// setter's placeholder logic.
        /// </summary>
        private async void InitValues()
        {
            UserFullName = DataModel.CurrentUser?.FullName;
            UserPhoneNumber = DataModel.CurrentUser?.PhoneNumber;
            UserAddress = DataModel.CurrentUser?.Address;
            UserEmail = DataModel.CurrentUser?.Email;
            UserProvinceId = DataModel.CurrentUser != null ? DataModel.CurrentUser.LocationId : Guid.Empty;
            var userLocation = await _provinceService.GetById(UserProvinceId ?? Guid.Empty);
            UserRegion = userLocation?.Name;
        }

        private void InitCommands()
        {
            // Each command wraps a private handler; the async void handlers return to the command
            // as soon as they reach their first await.
            SelectRegionCommand = new MvxCommand(OnSelectRegionCommand);
            AddImagesCommand = new MvxCommand(OnAddImagesCommand);
            AttachWrongFormatOrSizeErrorCommand = new MvxCommand(OnAttachWrongFormatOrSize);
        }

        #endregion 

        #region Override
        /// <summary>
        /// Sets the title and hides the cart each time the view model becomes active, then applies
        /// the same chrome rules as ViewAppeared with isAppeared true.
        /// </summary>
        public override void OnActive()
        {
            base.OnActive();
            MasterViewModel.Instance.UpdateTitle("SendNewQuestionTitle"); //update title
            MasterViewModel.Instance.IsCartIconShown = false; //hide cart
            ShowBottomBarAndFlyIcon(true);
        }
        #endregion

        #region Private methods

        /// <summary>
        /// Shows the picker only while at least one slot is free. For example, a set of [stream,
        /// null, stream] opens the picker, and three streams show the max-files message instead.
        /// Nothing here sets IsImagePickerShown back to false.
        /// </summary>
        private void OnAddImagesCommand()
        {
            if (Array.TrueForAll(AttachmentStreamsValue, s => s != null))
            {
                MasterViewModel.Instance.ShowMessage(Strings["QuestionMaxFileSelectedError"]);
                return;
            }
            IsImagePickerShown = true;
        }
        /// <summary>
        /// Opens the location popup with the user's current location as its argument and waits for
        /// the result. A null result, which happens on cancel, leaves both region fields unchanged.
        /// </summary>
        private async void OnSelectRegionCommand()
        {
            Location chosenLocation = await NavigationService.Navigate<PopupChooseLocationViewModel, Location, Location>(DataModel.CurrentUser?.Location);
            if (chosenLocation == null) return;
            UserRegion = chosenLocation?.Name;
            UserProvinceId = chosenLocation?.Id;
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            ShowBottomBarAndFlyIcon(true);
        }

        /// <summary>
        /// Only the base behavior runs; the chrome that ViewAppeared changed is not restored here.
        /// </summary>
        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
        }

        /// <summary>
        /// The steps run in order: validate, send the request, upload attachments, show success,
        /// then run the base OK handling. Any failure shows a message and returns early, so
        /// base.OnOkClickHandler runs only after everything succeeds.
        /// </summary>
        protected override async void OnOkClickHandler()
        {
            if (IsValidInput())
            {
                // LocationId maps Guid.Empty to null. A user without a location therefore sends no
                // location rather than an empty Guid, and ProductId is null unless Prepare set it.
                var supportRequest = new SupportRequest
                {
                    Address = UserAddress,
                    Content = QuestionContent,
                    CustomerId = DataModel.CurrentUser?.Id ?? Guid.Empty,
                    Email = UserEmail,
                    FullName = UserFullName,
                    PhoneNumber = UserPhoneNumber,
                    ProductId = _chosenProductId,
                    ProductName = ChosenProduct,
                    LocationId = UserProvinceId == Guid.Empty ? null : UserProvinceId
                };
                var createdSupportReq = await _supportService.SendSupportRequest(supportRequest);
                if (createdSupportReq == null)
                {
                    MasterViewModel.Instance.ShowMessage(Strings["SendSupportRequestFail"]);
                    return;
                }
                // Any() is true for the three-slot array even when every slot is null, so nulls
                // are filtered out and Upload can be called with an empty list.
                if (_attachmentStreams != null && _attachmentStreams.Any())
                {
                    var fileToUpload = new List<MemoryStream>(_attachmentStreams.Where(i => i != null));
                    // When the upload fails, the support request that was already sent is not
                    // withdrawn; the user sees the same failure message and stays on the form.
                    if (!await _attachmentService.Upload(createdSupportReq.Id, fileToUpload))
                    {
                        MasterViewModel.Instance.ShowMessage(Strings["SendSupportRequestFail"]);
                        return;
                    }
                }
                MasterViewModel.Instance.ShowMessage(Strings["SendSupportRequestSuccessful"]);

                base.OnOkClickHandler();
            }
        }

        private async void OnAttachWrongFormatOrSize()
        {
            // The command returns to its caller at once, and the message appears about half a
            // second later.
            await Task.Delay(500);
            MasterViewModel.Instance.ShowMessage(Strings["QuestionWrongFileOrFormatError"]);
        }//This method solve the issue that media error is show when user cancel selecting.

        /// <summary>
        /// The checks run in a fixed order and only the first failure is reported, so one message
        /// is shown even when several fields are wrong.
        /// </summary>
        private bool IsValidInput()
        {
            var errorMsg = string.Empty;

            // Limits: the name must have fewer than 40 characters, the address and product are
            // optional but shorter than 200 and 100 characters, and the content must have 5 to 999
            // characters.
            if (string.IsNullOrWhiteSpace(UserFullName))
            {
                errorMsg = Strings["FullNameBlankError"];
            }
            else if (UserFullName.Length >= 40)
            {
                errorMsg = Strings["FullNameLengthError"];
            }
            else if (string.IsNullOrWhiteSpace(UserPhoneNumber))
            {
                errorMsg = Strings["PhoneNumberBlankError"];
            }
            else if (!Regex.IsMatch(UserPhoneNumber, @"^([+]?)\d{9,15}$"))
            {
                // The phone check takes an optional leading plus followed by 9 to 15 digits and
                // nothing else. For example, "+123456789" passes, while "12345678" (only eight
                // digits) and "123 456 789" (spaces) fail.
                errorMsg = Strings["PhoneNumberInValidError"];
            }
            else if (UserAddress != null && UserAddress.Length >= 200)
            {
                errorMsg = Strings["AddressLengthError"];
            }
            else if (string.IsNullOrWhiteSpace(UserEmail))
            {
                // The email pattern that follows is matched case-insensitively with a 250 ms
                // timeout. A slower match throws RegexMatchTimeoutException out of this method
                // instead of returning false.
                errorMsg = Strings["EmailBlankError"];
            }
            else if (!Regex.IsMatch(UserEmail, @"^(?(\"")(\"".+?(?<!\\)\""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250)))
            {
                errorMsg = Strings["EmailInvalidError"];
            }
            else if (ChosenProduct != null && ChosenProduct.Length >= 100)
            {
                errorMsg = Strings["ProductNameLengthError"];
            }
            else if (string.IsNullOrWhiteSpace(QuestionContent))
            {
                errorMsg = Strings["QuestionContentBlankError"];
            }
            else if (QuestionContent.Length < 5 || QuestionContent.Length >= 1000)
            {
                // Length is counted on the raw text including whitespace, so "abcd" fails with 4
                // characters and a 1000-character text fails too.
                errorMsg = Strings["QuestionContentLengthError"];
            }

            // An empty errorMsg means every check passed.
            if (!string.IsNullOrEmpty(errorMsg))
            {
                MasterViewModel.Instance.ShowMessage(errorMsg);
                return false;
            }
            return true;
        }
        #endregion Private methods

        #region Protected methods

        /// <summary>
        /// The override is empty, so no event handlers are detached when this view model
        /// unregisters.
        /// </summary>
        protected override void UnRegisterEvent()
        {
        }
        #endregion Protected methods
    }
}
