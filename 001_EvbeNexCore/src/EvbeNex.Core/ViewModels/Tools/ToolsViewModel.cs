/*
 * Runs a feed-trial calculator form. It pre-fills the user's contact fields and lazily loads the
 * shared category, subcategory, phase and product lists into DataModel. The user then picks a
 * cattle type, subtype, phase and feed through a chain of option popups, each needing the one
 * before, and choosing a higher level clears every level below it through the setters. Count
 * validates the inputs, computes daily gain, daily intake and conversion ratio, stores the entered
 * values in DataModel.ToolResultMessage and opens the result screen. A ToolResultMessage received
 * through the messenger restores the whole form.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Messages;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Shared.Models;
using MvvmCross.Commands;
using MvvmCross.Plugin.Messenger;
using Plugin.Share.Abstractions;

namespace EvbeNex.Core.ViewModels.Tools
{
    public class ToolsViewModel : ChildDetailViewModel
    {
        private IProductService _productService;

        /// <summary>
        /// Kept so UnRegisterEvent can unsubscribe. With the MvvmCross messenger the subscription
        /// lives only as long as its token is referenced, so holding it in a field also keeps
        /// OnToolResultMessage receiving messages.
        /// </summary>
        private readonly MvxSubscriptionToken _toolResultMessageToken;

        public ToolsViewModel(IProductService productService)
        {
            _productService = productService;

            // The contact fields are written straight into their backing fields, so no change
            // notification fires here. GetData raises those notifications later, once the view is
            // bound. A null CurrentUser leaves all three fields null, and IsValidData then reports
            // them as blank.
            _fullNameValue = DataModel.CurrentUser?.FullName;
            _phoneValue = DataModel.CurrentUser?.PhoneNumber;
            _addressValue = DataModel.CurrentUser?.Address;

            MasterViewModel.Instance.UpdateTitle("ToolSupport");

            // Subscribe ToolResultMessage
            _toolResultMessageToken = Messenger.Subscribe<ToolResultMessage>(OnToolResultMessage);

            // Commands must exist before GetData starts the background load, because the view may
            // bind to them at any time after construction.
            InitCommands();

            GetData();
        }

        /// <summary>
        /// Starts a background task and returns without waiting for it. The form can therefore be
        /// used before the lists arrive, and the pickers see empty lists until the task has filled
        /// DataModel.
        /// </summary>
        private void GetData()
        {
            try
            {
                Task.Factory.StartNew(async () =>
               {
                   // Re-announces the contact values that the constructor wrote without
                   // notification, so bound fields show the pre-filled user data.
                   await RaisePropertyChanged(() => FullNameValue);
                   await RaisePropertyChanged(() => PhoneValue);
                   await RaisePropertyChanged(() => AddressValue);

                   // Each shared list is fetched only while it is still null. A later instance of
                   // this screen reuses what an earlier one loaded, and nothing here refreshes a
                   // list that is already loaded.
                   if (DataModel.Categories == null)
                       DataModel.Categories = await _productService.GetAllCategories();

                   if (DataModel.SubCategorys == null)
                       DataModel.SubCategorys = await _productService.GetAllSubCategories();

                   if (DataModel.LowerSubCategorys == null)
                       DataModel.LowerSubCategorys = await _productService.GetAllLowerSubCategories();

                   if (DataModel.FilteredProducts == null)
                   {
                       // A fresh FilterData is passed, and its result becomes the product list
                       // that OnChooseFoodCommand filters by phase.
                       var filterData = new FilterData();
                       DataModel.FilteredProducts = await _productService.GetProductsFilter(filterData);
                   }
               });
            }
            catch (AggregateException)
            {
            }
        }

        /// <summary>
        /// Counterpart to the subscription made in the constructor. After this call, messages no
        /// longer reach OnToolResultMessage.
        /// </summary>
        protected override void UnRegisterEvent()
        {
            Messenger.Unsubscribe<ToolResultMessage>(_toolResultMessageToken);
        }

        public override void OnActive()
        {
            base.OnActive();

            // Restores the title each time the screen becomes active again, for example after
            // returning from the result screen, which may have changed the shared master title.
            MasterViewModel.Instance.UpdateTitle("ToolSupport");
        }

        #region Declare Properties label 
        public string UserInfo => Strings["UserInfoLabel"].ToUpper();

        public string FullName => Strings["FullName"];

        public string Phone => Strings["Phone"];

        public string Address => Strings["Address"];

        public string ToolInput => Strings["ToolInput"].ToUpper();

        public string AnimalSubtype1 => Strings["AnimalSubType1"];

        public string Cattle => Strings["Cattle"];

        public string TotalCattle => Strings["SumCattle"];

        public string ExperimentalTime => Strings["ExperimentalTime"].ToUpper();

        public string StartedDate => Strings["StartedDate"];

        public string FinishedDate => Strings["DoneDate"];

        public string ExperimentalSubjects => Strings["ExperimentalSubjects"].ToUpper();

        public string CattleAmount => Strings["CattleAmount"];

        public string AmountEnter => Strings["CattleAmountEnter"];

        public string CattlePhase => Strings["CattlePhase"];

        public string FoodInfor => Strings["FoodInfor"].ToUpper();

        public string FoodUsed => Strings["FoodUsed"];

        public string FoodSum => Strings["FoodSum"];

        public string FoodSumEnter => Strings["FoodSumEnter"];

        public string WeightSum => Strings["WeightSum"].ToUpper();

        public string Beginning => Strings["Beginning"];

        public string WeightEnter => Strings["WeightEnter"];

        public string Finishing => Strings["Finishing"];

        public string CountTool => Strings["CountTool"];

        public string Choose => Strings["Choose"];
        #endregion

        #region Declare Properties Unit
        /// <summary>
        /// Wraps the localized unit in parentheses. For example, a unit string "kg" displays as
        /// "(kg)".
        /// </summary>
        public string CattleUnit => "(" + Strings["CattleUnit"] + ")";

        public string WeightUnit => "(" + Strings["WeightUnit"] + ")";

        #endregion

        #region Declare Properties Value
        public string FullNameValue
        {
            get => _fullNameValue;
            set
            {
                _fullNameValue = value;
                RaisePropertyChanged(() => FullNameValue);
            }
        }

        public string PhoneValue
        {
            get => _phoneValue;
            set
            {
                _phoneValue = value;
                RaisePropertyChanged(() => PhoneValue);
            }
        }

        public string AddressValue
        {
            get => _addressValue;
            set
            {
                _addressValue = value;
                RaisePropertyChanged(() => AddressValue);
            }
        }

        /// <summary>
        /// Picking a cattle type clears the subtype. Through AnimalSubtype1Value and
        /// CattlePhaseValue this also clears the phase and the product, including their ids.
        /// Callers must therefore assign _cattleSelectedId and then this property, never the other
        /// way round.
        /// </summary>
        public string CattleValue
        {
            get => _cattleValue;
            set
            {
                _cattleValue = value;
                RaisePropertyChanged(() => CattleValue);

                AnimalSubtype1Value = null;
                _animalSubTypeSelectedId = Guid.Empty;
            }
        }

        /// <summary>
        /// Clearing the phase cascades on to clear the product as well. Any id for this level must
        /// be set after this property, because the setter only resets the ids of the levels below.
        /// </summary>
        public string AnimalSubtype1Value
        {
            get => _animalSubtype1Value;
            set
            {
                _animalSubtype1Value = value;
                RaisePropertyChanged(() => AnimalSubtype1Value);

                CattlePhaseValue = null;
                _phaseSelectedId = Guid.Empty;
            }
        }

        public string TotalNumberValue
        {
            get => _sumCattleValue;
            set
            {
                _sumCattleValue = value;
                RaisePropertyChanged(() => TotalNumberValue);
            }
        }

        public string StartedDateValue
        {
            get => _startedDateValue;
            set
            {
                _startedDateValue = value;
                RaisePropertyChanged(() => StartedDateValue);
            }
        }

        public string EndDateValue
        {
            get => _doneDateValue;
            set
            {
                _doneDateValue = value;
                RaisePropertyChanged(() => EndDateValue);
            }
        }

        public string TotalToExamineValue
        {
            get => _cattleAmountValue;
            set
            {
                _cattleAmountValue = value;
                RaisePropertyChanged(() => TotalToExamineValue);
            }
        }

        /// <summary>
        /// Resets the selected feed, because the feed list shown by OnChooseFoodCommand depends on
        /// the phase id.
        /// </summary>
        public string CattlePhaseValue
        {
            get => _cattlePhase;
            set
            {
                _cattlePhase = value;
                RaisePropertyChanged(() => CattlePhaseValue);

                ProductUsedValue = null;
                _productId = Guid.Empty;
            }
        }

        public string ProductUsedValue
        {
            get => _foodUsedValue;
            set
            {
                _foodUsedValue = value;
                RaisePropertyChanged(() => ProductUsedValue);
            }
        }

        public string TotalProductUsedValue
        {
            get => _foodSumValue;
            set
            {
                _foodSumValue = value;
                RaisePropertyChanged(() => TotalProductUsedValue);
            }
        }

        public string TotalWeightBefore
        {
            get => _beginningWeightValue;
            set
            {
                _beginningWeightValue = value;
                RaisePropertyChanged(() => TotalWeightBefore);
            }
        }

        public string TotalWeightAfter
        {
            get => _finishingWeightValue;
            set
            {
                _finishingWeightValue = value;
                RaisePropertyChanged(() => TotalWeightAfter);
            }
        }

        /// <summary>
        /// Set to true once a start date has been picked or restored. It tells the view that a date
        /// exists for this field.
        /// </summary>
        public bool StartedCalendarEnabled
        {
            get => _startedCalendarEnabled;
            set
            {
                _startedCalendarEnabled = value;
                RaisePropertyChanged(() => StartedCalendarEnabled);
            }
        }

        public bool FinishedCalendarEnabled
        {
            get => _finishedCalendarEnabled;
            set
            {
                _finishedCalendarEnabled = value;
                RaisePropertyChanged(() => FinishedCalendarEnabled);
            }
        }
        #endregion

        #region Declare Commands
        public MvxCommand CountCommand { get; private set; }

        public MvxCommand CalendarStartedCommand { get; private set; }

        public MvxCommand CalendarFinishedCommand { get; private set; }

        public MvxCommand ChooseCattleCommand { get; private set; }

        public MvxCommand ChooseAnimalSubTypeCommand { get; private set; }

        public MvxCommand ChoosePhaseCommand { get; private set; }

        public MvxCommand ChooseFoodCommand { get; private set; }

        #endregion

        /// <summary>
        /// These hold the results of the last successful computation in OnCountCommand and are
        /// copied into ToolParam.
        /// </summary>
        private float _experimentalDays;
        private float _averageWeightStart;
        private float _averageWeightEnd;
        private float _totalWeightGain;
        private float _adg;
        private float _dfi;
        private float _fcr;

        /// <summary>
        /// Records which date field the shared date popup is filling. It is true for the start date
        /// and false for the end date, and OnDoneCalendarCommand reads it.
        /// </summary>
        private bool calendarStartSelected;
        /// <summary>
        /// These DateTime copies are the source for the day count. The date strings are used only
        /// for display and for the blank check.
        /// </summary>
        private DateTime _startDateSelected;
        private DateTime _endDateSelected;

        /// <summary>
        /// Guid.Empty means nothing has been chosen at that level. Each picker below refuses to
        /// open until the level above it has an id.
        /// </summary>
        private Guid _cattleSelectedId;
        private Guid _animalSubTypeSelectedId;
        private Guid _phaseSelectedId;

        private List<ProductDto> _foods;

        private void InitCommands()
        {
            CountCommand = new MvxCommand(OnCountCommand);
            CalendarStartedCommand = new MvxCommand(OnCalendarStartedCommand);
            CalendarFinishedCommand = new MvxCommand(OnCalendarFinishedCommand);
            ChooseCattleCommand = new MvxCommand(OnChooseCattleCommand);
            ChooseAnimalSubTypeCommand = new MvxCommand(OnChooseAnimalSubTypeCommand);
            ChoosePhaseCommand = new MvxCommand(OnChoosePhaseCommand);
            ChooseFoodCommand = new MvxCommand(OnChooseFoodCommand);
            // The two date commands are created here, although they are declared further down.
            DoneCalendarCommand = new MvxCommand<DateTime>(OnDoneCalendarCommand);
            DateSelectedCommand = new MvxCommand(OnDateSelectedCommand);
        }

        #region Declare Count
        /// <summary>
        /// Runs only after IsValidData has passed. The ratios below can then rely on a positive day
        /// count, a nonzero examined count and an end weight above the start weight.
        /// </summary>
        private void OnCountCommand()
        {
            if (IsValidData())
            {
                try
                {
                    // TimeSpan.Days counts only whole days. A start at midnight and an end 30 days
                    // later gives 30.
                    _experimentalDays = (_endDateSelected - _startDateSelected).Days;
                    _averageWeightStart = Single.Parse(TotalWeightBefore);
                    _averageWeightEnd = Single.Parse(TotalWeightAfter);

                    _totalWeightGain = _averageWeightEnd - _averageWeightStart;

                    // Average daily gain per head, multiplied by 1000. With a start weight of 500,
                    // an end weight of 800, 10 examined and 30 days, the gain is 300, and 300 / 10
                    // / 30 * 1000 = 1000.
                    _adg = _totalWeightGain / Single.Parse(TotalToExamineValue) / _experimentalDays * 1000;

                    // Daily intake per head. Continuing the example with a total feed of 900, the
                    // result is 900 / 10 / 30 = 3.
                    _dfi = Single.Parse(TotalProductUsedValue) / Single.Parse(TotalToExamineValue) / _experimentalDays;

                    // Conversion ratio, which is total feed divided by total gain. In the example
                    // this is 900 / 300 = 3. IsValidData makes sure the gain is positive.
                    _fcr = Single.Parse(TotalProductUsedValue) / _totalWeightGain;
                }
                catch { }

                // Lưu lại những thông tin đã nhập
                DataModel.ToolResultMessage = new ToolResultMessage(this)
                {
                    CattleValue = CattleValue,
                    CattleId = _cattleSelectedId,
                    AnimalSubtype1Value = AnimalSubtype1Value,
                    AnimalSubtype1ValueId = _animalSubTypeSelectedId,
                    TotalNumberValue = TotalNumberValue,
                    StartedDateValue = _startDateSelected,
                    EndDateValue = _endDateSelected,
                    TotalToExamineValue = TotalToExamineValue,
                    CattlePhaseValue = CattlePhaseValue,
                    CattlePhaseValueId = _phaseSelectedId,
                    ProductUsedValue = ProductUsedValue,
                    ProductUsedValueId = _productId,
                    TotalProductUsedValue = TotalProductUsedValue,
                    TotalWeightBefore = TotalWeightBefore,
                    TotalWeightAfter = TotalWeightAfter
                };

                DataModel.GetProductById(_productId);

                // The weights passed on are per head. The example's 500 and 800 become 50 and 80,
                // while totalWeightGain stays the total for the group.
                ToolParam p = new ToolParam()
                {
                    adg = _adg,
                    dfi = _dfi,
                    fcr = _fcr,
                    _experimentalDays = _experimentalDays,
                    averageWeightStart = _averageWeightStart / Single.Parse(TotalToExamineValue),
                    averageWeightEnd = _averageWeightEnd / Single.Parse(TotalToExamineValue),
                    totalWeightGain = _totalWeightGain,
                    productId = _productId
                };

                // The result screen receives only the computed numbers and the product id. The raw
                // form values travel separately through DataModel.ToolResultMessage.
                NavigationService.Navigate<ToolsResultViewModel, ToolParam>(p);
            }
        }
        #endregion

        #region DeclareCalendar
        /// <summary>
        /// The flag is set before the popup opens so that OnDoneCalendarCommand writes the picked
        /// date into the start field.
        /// </summary>
        private async void OnCalendarStartedCommand()
        {
            calendarStartSelected = true;
            OkButtonEnabled = false;
            // Setting false and then the real value raises two notifications. The OK button ends
            // up enabled only if a start date is already shown.
            OkButtonEnabled = StartedDateValue != null;

            // The popup opens on today's date. A default(DateTime) result is treated as no choice,
            // and the current date is left as it is.
            DateTime dateSelected = await NavigationService.Navigate<PopupPickDateViewModel, DateTime, DateTime>(DateTime.Now);
            if (dateSelected != default(DateTime))
                OnDoneCalendarCommand(dateSelected);
        }

        private async void OnCalendarFinishedCommand()
        {
            // Same flow as the start picker, but the false flag sends the picked date to the end
            // field.
            calendarStartSelected = false;
            OkButtonEnabled = false;
            OkButtonEnabled = EndDateValue != null;

            DateTime dateSelected = await NavigationService.Navigate<PopupPickDateViewModel, DateTime, DateTime>(DateTime.Now);
            if (dateSelected != default(DateTime))
                OnDoneCalendarCommand(dateSelected);
        }
        #endregion

        #region DeclarePopup
        private async void OnChooseCattleCommand()
        {
            // Pre-selects the current choice, or the first category if none has been chosen. The
            // null-conditional chain leaves this null when the categories have not loaded yet.
            Guid? selectedId = _cattleSelectedId != Guid.Empty ? _cattleSelectedId : DataModel.Categories?.FirstOrDefault()?.Id;

            // Categories whose name is exactly "Khác" are left out of the options. Every option
            // receives the same selectedId.
            List<FilterOptionItemViewModel> categories = DataModel.Categories?.Where(c => !c.Name.Equals("Khác")).Select(category => new FilterOptionItemViewModel(
                  category.Name,
                  category.Id,
                  selectedId)).ToList();


            if (categories != null)
                ToolOptionItemViewModels = new ObservableCollection<FilterOptionItemViewModel>(categories);
            else
                ToolOptionItemViewModels = new ObservableCollection<FilterOptionItemViewModel>();

            // The popup's OK button is enabled only when there is at least one option. An unloaded
            // or fully filtered list therefore opens with OK disabled.
            OkButtonEnabled = ToolOptionItemViewModels != null && ToolOptionItemViewModels.Count != 0;

            PopupToolsOptionParam param = new PopupToolsOptionParam()
            {
                DataSource = ToolOptionItemViewModels.ToList(),
                PopupTitle = Strings["ChooseCattle"]
            };
            // Waits for the popup's result. A null result, meaning nothing was confirmed, leaves
            // the current selection unchanged.
            var category1 = await NavigationService
                .Navigate<PopupToolsOptionViewModel, PopupToolsOptionParam, FilterOptionItemViewModel>(param);
            if (category1 != null)
            {
                // The id is stored before the name. The CattleValue setter clears only the lower
                // levels, so the new cattle id survives.
                _cattleSelectedId = category1.Id;
                CattleValue = category1.Name;
            }
        }

        private async void OnChooseAnimalSubTypeCommand()
        {
            List<SubCategory> subcategories = DataModel.SubCategorys?.ToList();

            // A subtype can only be chosen after a cattle type. Otherwise a message is shown and
            // no popup opens.
            if (_cattleSelectedId == Guid.Empty)
            {
                MasterViewModel.Instance.ShowMessage(Strings["ChooseCattleFirst"]);
                return;
            }
            else
                subcategories = DataModel.SubCategorys?.Where(lower => lower.CategoryId == _cattleSelectedId).ToList();

            Guid? selectedId = _animalSubTypeSelectedId != Guid.Empty ? _animalSubTypeSelectedId : subcategories?.FirstOrDefault()?.Id;

            // Trường hợp "Khác" không xuất hiện
            List<FilterOptionItemViewModel> lowerSubCategories = subcategories?.Where(c => !c.Name.Equals("Khác")).Select(category => new FilterOptionItemViewModel(
                  category.Name,
                  category.Id,
                  selectedId)).ToList();


            if (lowerSubCategories != null)
                ToolOptionItemViewModels = new ObservableCollection<FilterOptionItemViewModel>(lowerSubCategories);
            else
                ToolOptionItemViewModels = new ObservableCollection<FilterOptionItemViewModel>();

            OkButtonEnabled = ToolOptionItemViewModels != null && ToolOptionItemViewModels.Count != 0;

            PopupToolsOptionParam param = new PopupToolsOptionParam()
            {
                DataSource = ToolOptionItemViewModels.ToList(),
                PopupTitle = Strings["ChooseSubType"]
            };
            var lower1 = await NavigationService
                .Navigate<PopupToolsOptionViewModel, PopupToolsOptionParam, FilterOptionItemViewModel>(param);
            if (lower1 != null)
            {
                // The subtype id is stored before the name. The setter resets only the phase and
                // product below it.
                _animalSubTypeSelectedId = lower1.Id;
                AnimalSubtype1Value = lower1.Name;
            }
        }

        private async void OnChoosePhaseCommand()
        {
            // A phase can only be chosen after a subtype, checked by its id.
            if (_animalSubTypeSelectedId == Guid.Empty)
            {
                MasterViewModel.Instance.ShowMessage(Strings["ChooseSubTypeFirst"]);
                return;
            }

            List<LowerSubCategory> lowerSubCategories = DataModel.LowerSubCategorys?.ToList();
            // Phases are matched on SubCategoryId against the chosen subtype. Unlike the other
            // pickers, no names are filtered out here.
            lowerSubCategories = DataModel.LowerSubCategorys?.Where(lower => lower.SubCategoryId == _animalSubTypeSelectedId).ToList();


            Guid? selectedId = _phaseSelectedId != Guid.Empty ? _phaseSelectedId : lowerSubCategories?.FirstOrDefault()?.Id;

            List<FilterOptionItemViewModel> lowerSubCategoryOptions =
                lowerSubCategories?.Select(category => new FilterOptionItemViewModel(category.Name, category.Id, selectedId)).ToList();

            if (lowerSubCategoryOptions != null)
                ToolOptionItemViewModels = new ObservableCollection<FilterOptionItemViewModel>(lowerSubCategoryOptions);
            else
                ToolOptionItemViewModels = new ObservableCollection<FilterOptionItemViewModel>();

            OkButtonEnabled = ToolOptionItemViewModels.Count > 0;

            PopupToolsOptionParam param = new PopupToolsOptionParam()
            {
                DataSource = ToolOptionItemViewModels.ToList(),
                PopupTitle = Strings["ChoosePhase"]
            };
            var phase = await NavigationService
                .Navigate<PopupToolsOptionViewModel, PopupToolsOptionParam, FilterOptionItemViewModel>(param);
            if (phase != null)
            {
                // The phase id is set first. CattlePhaseValue then clears only the product name
                // and _productId.
                _phaseSelectedId = phase.Id;
                CattlePhaseValue = phase.Name;
            }
        }

        private async void OnChooseFoodCommand()
        {
            if (_phaseSelectedId == Guid.Empty)
            {
                MasterViewModel.Instance.ShowMessage(Strings["ChoosePhaseFirst"]);
                return;
            }

            // Offers only products whose LowerSubCategoryId equals the chosen phase. If the
            // product list has not loaded yet, the popup opens empty with OK disabled.
            List<ProductDto> foods = DataModel.FilteredProducts?.Where(p => p.LowerSubCategoryId == _phaseSelectedId).ToList();

            // Re-opening the picker keeps the current product selected. Otherwise the first
            // product of this phase is pre-selected.
            Guid? selectedId = _productId != Guid.Empty ? _productId : foods?.FirstOrDefault()?.Id;

            List<FilterOptionItemViewModel> viewModels = foods?.Select(product => new FilterOptionItemViewModel(product.Name, product.Id, selectedId)).ToList();

            if (viewModels != null)
                ToolOptionItemViewModels = new ObservableCollection<FilterOptionItemViewModel>(viewModels);
            else
                ToolOptionItemViewModels = new ObservableCollection<FilterOptionItemViewModel>();

            OkButtonEnabled = ToolOptionItemViewModels.Count > 0;

            PopupToolsOptionParam param = new PopupToolsOptionParam()
            {
                DataSource = ToolOptionItemViewModels.ToList(),
                PopupTitle = Strings["ChooseFood"]
            };
            var product1 = await NavigationService
                .Navigate<PopupToolsOptionViewModel, PopupToolsOptionParam, FilterOptionItemViewModel>(param);
            if (product1 != null)
            {
                _productId = product1.Id;
                ProductUsedValue = product1.Name;
            }
        }
        #endregion

        #region DeclarePickDate
        public MvxCommand PickDateCancelCommand { get; set; }
        public MvxCommand<DateTime> DoneCalendarCommand { get; private set; }

        /// <summary>
        /// Receives the date from either calendar command. calendarStartSelected decides which
        /// field it fills, so it must be set before this runs. The date is stored as a DateTime for
        /// the day count and as dd/MM/yyyy text for display.
        /// </summary>
        private void OnDoneCalendarCommand(DateTime dateSelected)
        {
            OkButtonEnabled = true;
            if (calendarStartSelected)
            {
                _startDateSelected = dateSelected;
                StartedDateValue = dateSelected.ToString("dd/MM/yyyy");
                StartedCalendarEnabled = true;
            }
            else
            {
                _endDateSelected = dateSelected;
                EndDateValue = dateSelected.ToString("dd/MM/yyyy");
                FinishedCalendarEnabled = true;
            }
        }
        #endregion

        #region Declare ValidateData

        /// <summary>
        /// Checks fields in form order and shows the message for the first failure only, returning
        /// false. Each ValidationHelper check handles the format, and the checks after it add the
        /// range rules. Parsing with Double.Parse and Single.Parse after validation relies on the
        /// helper having rejected text that does not parse as a number.
        /// </summary>
        private bool IsValidData()
        {
            // Full Name
            var resultFullNameValidate = ValidationHelper.ValidateFullName(FullNameValue);
            switch (resultFullNameValidate)
            {
                case ValidationError.Blank:
                    MasterViewModel.Instance.ShowMessage(Strings["FullNameBlankError"]);
                    return false;
                case ValidationError.Length:
                    MasterViewModel.Instance.ShowMessage(Strings["FullNameLengthError"]);
                    return false;
            }

            // Phone
            var resultPhoneNumberValidate = ValidationHelper.ValidatePhoneNumber(PhoneValue);
            switch (resultPhoneNumberValidate)
            {
                case ValidationError.Blank:
                    MasterViewModel.Instance.ShowMessage(Strings["PhoneNumberBlankError"]);
                    return false;
                case ValidationError.NotMatchRegex:
                    MasterViewModel.Instance.ShowMessage(Strings["PhoneNumberInValidError"]);
                    return false;
            }

            // Address
            var resultAddressValidate = ValidationHelper.ValidateAddress(AddressValue);
            // Only an over-long address is rejected, so a blank or null address passes.
            switch (resultAddressValidate)
            {
                case ValidationError.Length:
                    MasterViewModel.Instance.ShowMessage(Strings["AddressLengthError"]);
                    return false;
            }

            // TotalNumber
            var resultTotalNumberValidate = ValidationHelper.ValidateTotalNumber(TotalNumberValue);
            switch (resultTotalNumberValidate)
            {
                case ValidationError.Blank:
                    MasterViewModel.Instance.ShowMessage(Strings["TotalNumberBlank"]);
                    return false;
                case ValidationError.Length:
                    MasterViewModel.Instance.ShowMessage(Strings["TotalNumberLength"]);
                    return false;
                case ValidationError.Character:
                    MasterViewModel.Instance.ShowMessage(Strings["TotalNumberCharacter"]);
                    return false;
            }
            // A value that passes format validation but parses to zero is rejected with the same
            // message used for invalid characters.
            if (Double.Parse(TotalNumberValue) == 0)
            {
                MasterViewModel.Instance.ShowMessage(Strings["TotalNumberCharacter"]);
                return false;
            }

            // StartedDate
            var resultStartDateValidate = ValidationHelper.ValidateDate(StartedDateValue);
            switch (resultStartDateValidate)
            {
                case ValidationError.Blank:
                    MasterViewModel.Instance.ShowMessage(Strings["StartDateBlank"]);
                    return false;
            }

            // EndDate
            var resultEndDateValidate = ValidationHelper.ValidateDate(EndDateValue);
            switch (resultEndDateValidate)
            {
                case ValidationError.Blank:
                    MasterViewModel.Instance.ShowMessage(Strings["EndDateBlank"]);
                    return false;
            }

            // Uses the stored DateTime values rather than the strings. An end date on the same day
            // as the start, or before it, gives zero or fewer days and is rejected. This
            // guarantees the later division by days in OnCountCommand is by a positive count.
            int experimentalDate = (_endDateSelected - _startDateSelected).Days;

            if (experimentalDate <= 0)
            {
                MasterViewModel.Instance.ShowMessage(Strings["StartDateGreater"]);
                return false;
            }


            // TotalToExamine
            var resultTotalToExamineValidate = ValidationHelper.ValidateTotalNumber(TotalToExamineValue);
            switch (resultTotalToExamineValidate)
            {
                case ValidationError.Blank:
                    MasterViewModel.Instance.ShowMessage(Strings["TotalToExamineBlank"]);
                    return false;
                case ValidationError.Length:
                    MasterViewModel.Instance.ShowMessage(Strings["TotalToExamineLength"]);
                    return false;
                case ValidationError.Character:
                    MasterViewModel.Instance.ShowMessage(Strings["TotalToExamineCharacter"]);
                    return false;
            }

            if (Double.Parse(TotalToExamineValue) == 0)
            {
                MasterViewModel.Instance.ShowMessage(Strings["TotalToExamineCharacter"]);
                return false;
            }

            // The examined count may not exceed the total herd. For example, 12 examined out of a
            // total of 10 is rejected.
            if (Single.Parse(TotalToExamineValue) > Single.Parse(TotalNumberValue))
            {
                MasterViewModel.Instance.ShowMessage(Strings["TotalToExamineLess"]);
                return false;
            }

            // Phase
            if (CattlePhaseValue == null)
            {
                MasterViewModel.Instance.ShowMessage(Strings["PhaseBlank"]);
                return false;
            }

            // ProductUsed
            if (ProductUsedValue == null)
            {
                MasterViewModel.Instance.ShowMessage(Strings["ProductUsedBlank"]);
                return false;
            }

            // TotalProductUsed
            var resultTotalProductUsedValidate = ValidationHelper.ValidateTotalProductUsed(TotalProductUsedValue);
            switch (resultTotalProductUsedValidate)
            {
                case ValidationError.Blank:
                    MasterViewModel.Instance.ShowMessage(Strings["TotalProductUsedBlank"]);
                    return false;
                case ValidationError.Length:
                    MasterViewModel.Instance.ShowMessage(Strings["TotalProductUsedLength"]);
                    return false;
                case ValidationError.Character:
                    MasterViewModel.Instance.ShowMessage(Strings["TotalProductUsedCharacter"]);
                    return false;
            }

            if (Double.Parse(TotalProductUsedValue) == 0)
            {
                MasterViewModel.Instance.ShowMessage(Strings["TotalProductUsedCharacter"]);
                return false;
            }

            // TotalWeightBefore
            var resultTotalWeightBeforeValidate = ValidationHelper.ValidateTotalProductUsed(TotalWeightBefore);
            switch (resultTotalWeightBeforeValidate)
            {
                case ValidationError.Blank:
                    MasterViewModel.Instance.ShowMessage(Strings["TotalWeightBeforeBlank"]);
                    return false;
                case ValidationError.Length:
                    MasterViewModel.Instance.ShowMessage(Strings["TotalWeightBeforeLength"]);
                    return false;
                case ValidationError.Character:
                    MasterViewModel.Instance.ShowMessage(Strings["TotalWeightBeforeCharacter"]);
                    return false;
            }

            // TotalWeightAfter
            var resultTotalWeightAfterValidate = ValidationHelper.ValidateTotalProductUsed(TotalWeightAfter);
            switch (resultTotalWeightAfterValidate)
            {
                case ValidationError.Blank:
                    MasterViewModel.Instance.ShowMessage(Strings["TotalWeightAfterBlank"]);
                    return false;
                case ValidationError.Length:
                    MasterViewModel.Instance.ShowMessage(Strings["TotalWeightAfterLength"]);
                    return false;
                case ValidationError.Character:
                    MasterViewModel.Instance.ShowMessage(Strings["TotalWeightAfterCharacter"]);
                    return false;
            }

            // The end weight must be strictly greater than the start weight. This keeps the gain
            // positive for the per-day and ratio divisions, and equal weights are rejected.
            if (Single.Parse(TotalWeightAfter) <= Single.Parse(TotalWeightBefore))
            {
                MasterViewModel.Instance.ShowMessage(Strings["TotalWeightAfterGreater"]);
                return false;
            }

            return true;
        }
        #endregion

        #region DeclareReceiveMessages from datepicker popup
        /// <summary>
        /// Restores every form field from a message. The order matters because each setter clears
        /// the levels below it. Each name is assigned before the next level's name and id, so by
        /// the end every restored value is kept. Assigning CattleValue last would wipe the subtype,
        /// phase and product again.
        /// </summary>
        private void OnToolResultMessage(ToolResultMessage toolResultMessage)
        {
            CattleValue = toolResultMessage.CattleValue;
            _cattleSelectedId = toolResultMessage.CattleId;
            AnimalSubtype1Value = toolResultMessage.AnimalSubtype1Value;
            _animalSubTypeSelectedId = toolResultMessage.AnimalSubtype1ValueId;
            TotalNumberValue = toolResultMessage.TotalNumberValue;
            // The dates are formatted the same way OnDoneCalendarCommand formats them, so the
            // restored text matches freshly picked dates.
            StartedDateValue = toolResultMessage.StartedDateValue.ToString("dd/MM/yyyy");
            EndDateValue = toolResultMessage.EndDateValue.ToString("dd/MM/yyyy");
            _startDateSelected = toolResultMessage.StartedDateValue;
            _endDateSelected = toolResultMessage.EndDateValue;
            TotalToExamineValue = toolResultMessage.TotalToExamineValue;
            CattlePhaseValue = toolResultMessage.CattlePhaseValue;
            _phaseSelectedId = toolResultMessage.CattlePhaseValueId;
            ProductUsedValue = toolResultMessage.ProductUsedValue;
            _productId = toolResultMessage.ProductUsedValueId;
            TotalProductUsedValue = toolResultMessage.TotalProductUsedValue;
            TotalWeightBefore = toolResultMessage.TotalWeightBefore;
            TotalWeightAfter = toolResultMessage.TotalWeightAfter;

            // A default DateTime in the message counts as no date, and the matching calendar stays
            // marked as not filled.
            StartedCalendarEnabled = _startDateSelected != default(DateTime);
            FinishedCalendarEnabled = _endDateSelected != default(DateTime);
        }
        #endregion

        #region Declare ValidateData
        public MvxCommand DateSelectedCommand { get; private set; }
        /// <summary>
        /// Holds the options of whichever picker was opened last. Each picker replaces it with a
        /// new collection and sends a copy of it as the popup's DataSource.
        /// </summary>
        public ObservableCollection<FilterOptionItemViewModel> ToolOptionItemViewModels
        {
            get => _toolOptionItemViewModels;
            set
            {
                _toolOptionItemViewModels = value;
                RaisePropertyChanged(() => ToolOptionItemViewModels);
            }
        }


        /// <summary>
        /// Shared by the date and option pickers. Each one sets it just before opening its popup,
        /// so it reflects the popup currently being shown.
        /// </summary>
        public bool OkButtonEnabled
        {
            get => _okButtonEnabled;
            set
            {
                _okButtonEnabled = value;
                RaisePropertyChanged(() => OkButtonEnabled);
            }
        }

        private void OnDateSelectedCommand()
        {
            OkButtonEnabled = true;
        }

        // Properties
        private string _fullNameValue;
        private string _phoneValue;
        private string _addressValue;
        private string _cattleValue;
        private string _animalSubtype1Value;
        private string _sumCattleValue;
        private string _startedDateValue;
        private string _doneDateValue;
        private string _cattleAmountValue;
        private string _cattlePhase;
        private string _foodUsedValue;
        /// <summary>
        /// The chosen feed's id. Guid.Empty means none, and CattlePhaseValue resets it whenever the
        /// phase changes.
        /// </summary>
        private Guid _productId;
        private string _foodSumValue;
        private string _beginningWeightValue;
        private string _finishingWeightValue;

        private bool _startedCalendarEnabled;
        private bool _finishedCalendarEnabled;
        private ObservableCollection<FilterOptionItemViewModel> _toolOptionItemViewModels;
        private bool _okButtonEnabled;
        #endregion
    }
}
