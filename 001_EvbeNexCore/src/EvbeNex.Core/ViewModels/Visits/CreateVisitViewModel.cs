/*
 * Backs a form that creates a new visit or edits an existing one. Prepare receives an optional
 * VisitResponse: null leaves create mode, otherwise it fills the fields and the three key/value
 * selection holders and sets IsUpdating, which later picks the update title and success message.
 * The customer, type, reason and date commands each open a popup through NavigationService,
 * passing the current selection and replacing it only when the popup returns a non-null or
 * non-default result. OnCreateVisitCommand runs ValidateData, builds a Visit from the holders'
 * keys and the text fields, and sends it to the visit report service, closing the screen when the
 * returned id is not Guid.Empty.
 */
using EvbeNex.Core.Customs;
using System;
using System.Windows.Input;
using EvbeNex.Core.DataModels.Responses;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Messages;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Shared.Models;
using MvvmCross.ViewModels;
using MvvmCross.Plugin.Messenger;

namespace EvbeNex.Core.ViewModels.Visits
{
	public class CreateVisitViewModel : ChildDetailViewModel<VisitResponse>
	{
		/// <summary>
		/// Service that receives the finished Visit; its CreateVisit result decides success or
		/// failure.
		/// </summary>
		private readonly IVisitReportService _iVisitReportService;

		/// <summary>
		/// Selection holders passed to and returned from the popups; their Key strings are parsed
		/// as Guids when the visit is sent.
		/// </summary>
		private KeyValueCommonResponse _keyValueCustomerResponse;
		private KeyValueCommonResponse _keyValueTypeOfVisitResponse;
		private KeyValueCommonResponse _keyValueReasonOfVisitResponse;
		/// <summary>
		/// True only after Prepare receives a non-null visit; it chooses the button title, the
		/// screen title and the success message.
		/// </summary>
		private bool IsUpdating = false;

		private string _customersCodeText;
		public string CustomersCodeText
		{
			get
			{
				return _customersCodeText;
			}

			set
			{
				SetProperty(ref _customersCodeText, value);
			}
		}
		
		private string _customersCode;
		public string CustomersCode
		{
			get
			{
				return _customersCode;
			}

			set
			{
				SetProperty(ref _customersCode, value);
			}
		}

		public string CustomerNameHint
		{
			get
			{
				return Strings[LanguageKey.CustomerName];
			}
		}

		public string CustomerInfo
		{
			get
			{
				return Strings[LanguageKey.CustomerInfor].ToUpper();
			}
		}

		public string VisitInofo
		{
			get
			{
				return Strings[LanguageKey.VisitInfor].ToUpper();
			}
		}

		private string _customerName;
		public string CustomerName
		{
			get
			{
				return _customerName;
			}

			set
			{
				SetProperty(ref _customerName, value);
			}
		}

		private string _contactPerson;
		public string ContactPerson
		{
			get
			{
				return _contactPerson;
			}

			set
			{
				SetProperty(ref _contactPerson, value);
			}
		}

		private DateTime? _startDate = null;
		public DateTime? StartDate
		{
			get
			{
				return _startDate;
			}

			set
			{
				SetProperty(ref _startDate, value);
			}
		}
		
		private string _typeOfVisit;

		public string TypeOfVisit
		{
			get
			{
				return _typeOfVisit;
			}

			set
			{
				SetProperty(ref _typeOfVisit, value);
			}
		}

		private string _reasonOfVisit;
		public string ReasonOfVisit
		{
			get
			{
				return _reasonOfVisit;
			}

			set
			{
				SetProperty(ref _reasonOfVisit, value);
			}
		}

		private string _location;
		public string Location
		{
			get
			{
				return _location;
			}

			set
			{
				SetProperty(ref _location, value);
			}
		}

		private string _participant;
		public string Participant
		{
			get
			{
				return _participant;
			}

			set
			{
				SetProperty(ref _participant, value);
			}
		}

		private string _visitReasonOtherText;

		public string VisitReasonOtherText
		{
			get
			{
				return _visitReasonOtherText;
			}

			set
			{
				SetProperty(ref _visitReasonOtherText, value);
			}
		}

		private string _visitTypeOtherText;

		public string VisitTypeOtherText
		{
			get
			{
				return _visitTypeOtherText;
			}

			set
			{
				SetProperty(ref _visitTypeOtherText, value);
			}
		}

		private bool _isVisitReasonOther;
		public bool IsVisitReasonOther
		{
			get
			{
				return _isVisitReasonOther;
			}

			set
			{
				SetProperty(ref _isVisitReasonOther, value);
			}
		}

		private bool _isVisitTypeOther;
		public bool IsVisitTypeOther
		{
			get
			{
				return _isVisitTypeOther;
			}

			set
			{
				SetProperty(ref _isVisitTypeOther, value);
			}
		}

		private string _buttonTitle;

		public string ButtonTitle
		{
			get
			{
				return _buttonTitle ;
			}

			set
			{
				SetProperty(ref _buttonTitle, value);
			}
		}

		private ICommand _selectStartDateCommand;
		public ICommand SelectStartDateCommand
		{
			get
			{
				// Each command is created on first read and then reused, wrapping its handler in
				// an MvxLockedButtonCommand.
				return _selectStartDateCommand ?? (_selectStartDateCommand = new MvxLockedButtonCommand(OpenSelectStartDateHandler));
			}
		}

		private ICommand _chooseCustomerCommand;
		public ICommand ChooseCustomerCommand
		{
			get
			{
				return _chooseCustomerCommand ?? (_chooseCustomerCommand = new MvxLockedButtonCommand(OnChooseCustomerCommand));
			}
		}

		private ICommand _chooseTypeOfVisitCommand;
		public ICommand ChooseTypeOfVisitCommand
		{
			get
			{
				return _chooseTypeOfVisitCommand ?? (_chooseTypeOfVisitCommand = new MvxLockedButtonCommand(OnChooseTypeOfVisitCommand));
			}
		}

		private ICommand _reasonOfVisitCommand;

		public ICommand ReasonOfVisitCommand
		{
			get
			{
				return _reasonOfVisitCommand ?? (_reasonOfVisitCommand = new MvxLockedButtonCommand(OnReasonOfVisitCommand));
			}
		}

		private ICommand _createVisitCommand;

		public ICommand CreateVisitCommand
		{
			get
			{
				return _createVisitCommand ?? (_createVisitCommand = new MvxLockedButtonCommand(OnCreateVisitCommand));
			}
		}
		/// <summary>
		/// Initial value shown by the date popup; updated to each date the user confirms.
		/// </summary>
		private DateTime _selectedStartDate = DateTime.Now;

		private DateTime _selectedEndDate = DateTime.Now;

		/// <summary>
		/// Stays Guid.Empty in create mode; Prepare copies the edited visit's id here and it
		/// becomes Visit.Id.
		/// </summary>
		private Guid _visitId = Guid.Empty;

		public CreateVisitViewModel(IVisitReportService iVisitReportService)
		{
			_iVisitReportService = iVisitReportService;

			MasterViewModel.Instance.IsAddVisitIconShown = false;
			ButtonTitle = Strings[LanguageKey.CreateVisit];
			ChildMasterViewModel.Title = Strings[LanguageKey.CreateVisit].ToUpper();

			// The customer holder is created here, so OnChooseCustomerCommand can set a flag on it
			// without a null check.
			_keyValueCustomerResponse = new KeyValueCommonResponse();
			// A new instance has a null CustomersCode, so the code label is shown instead. Because
			// this label is not empty, ValidateData's check on CustomersCode passes before a
			// customer is chosen; the CustomerName check is what then stops an unchosen customer.
			if (string.IsNullOrEmpty(CustomersCode))
			{
				CustomersCode = Strings[LanguageKey.CustomerCodeLabel];
			}
			CustomersCodeText = Strings[LanguageKey.CusCode];

		}
		protected override void UnRegisterEvent()
		{

		}
		/// <summary>
		/// Re-applies the button and screen titles whenever the view becomes active, from the mode
		/// that Prepare set.
		/// </summary>
		public override void OnActive()
		{
			base.OnActive();
			ChildMasterViewModel.IsAddCustomerIconShown = false;
			ChildMasterViewModel.IsAddVisitIconShown = false;
			if (!IsUpdating)
			{
				ButtonTitle = Strings[LanguageKey.CreateVisit];
				IsUpdating = false;
			}
			else
			{
				ButtonTitle = Strings[LanguageKey.UpdateVisit];
			}
			ChildMasterViewModel.Title = ButtonTitle.ToUpper();
		}

		/// <summary>
		/// Lazily creates the reason holder and forces IsContaintAll on each time before handing it
		/// to the popup. A null result means the popup was dismissed, and the previous selection
		/// stays as it was.
		/// </summary>
		private async void OnReasonOfVisitCommand()
		{
			if (_keyValueReasonOfVisitResponse == null)
			{
				_keyValueReasonOfVisitResponse = new KeyValueCommonResponse
				{
					IsContaintAll = true
				};
			}
			_keyValueReasonOfVisitResponse.IsContaintAll = true;
			var keyValueResult = await NavigationService.Navigate<PopupReasonOfVisitViewModel, KeyValueCommonResponse, KeyValueCommonResponse>(_keyValueReasonOfVisitResponse);
			if (keyValueResult == null)
			{
				return;
			}
			else
			{
				_keyValueReasonOfVisitResponse = keyValueResult;
				ReasonOfVisit = _keyValueReasonOfVisitResponse?.Value;
				// Shows the free-text reason field when the chosen value matches the localized
				// "other" string or the fixed literal, ignoring case. For example, a value in
				// upper case still matches after both sides are lower-cased.
				if (!string.IsNullOrEmpty(_keyValueReasonOfVisitResponse?.Value) && (_keyValueReasonOfVisitResponse.Value.ToLower().Equals(Strings[LanguageKey.OtherVisit].ToLower()) || _keyValueReasonOfVisitResponse.Value.ToLower().Equals("Khác".ToLower())))
				{
					IsVisitReasonOther = true;
				}
				else
				{
					IsVisitReasonOther = false;
				}
			}
		}

		/// <summary>
		/// Clears JumFromReceivedReport before each navigation. On a result, it copies the name and
		/// code so that ValidateData sees a real customer instead of the placeholder label.
		/// </summary>
		private async void OnChooseCustomerCommand()
		{
			_keyValueCustomerResponse.JumFromReceivedReport = false;
			var keyValueResult = await NavigationService.Navigate<PopupSelectCustomerViewModel, KeyValueCommonResponse, KeyValueCommonResponse>(_keyValueCustomerResponse);
			if (keyValueResult == null)
			{
				return;
			}
			else
			{
				_keyValueCustomerResponse = keyValueResult;
				CustomerName = _keyValueCustomerResponse.Value;
				CustomersCode = _keyValueCustomerResponse.CustomerCode;
			}

		}

		/// <summary>
		/// Works the same way as the reason picker, but drives TypeOfVisit and the free-text
		/// visit-type field.
		/// </summary>
		private async void OnChooseTypeOfVisitCommand()
		{
			if (_keyValueTypeOfVisitResponse == null)
			{
				_keyValueTypeOfVisitResponse = new KeyValueCommonResponse
				{
					IsContaintAll = true
				};
			}
			_keyValueTypeOfVisitResponse.IsContaintAll = true;
			var keyValueResult = await NavigationService.Navigate<PopupTypeOfVisitViewModel, KeyValueCommonResponse, KeyValueCommonResponse>(_keyValueTypeOfVisitResponse);
			if (keyValueResult == null)
			{
				return;
			}
			else
			{
				_keyValueTypeOfVisitResponse = keyValueResult;
				TypeOfVisit = _keyValueTypeOfVisitResponse?.Value;
				if (!string.IsNullOrEmpty(_keyValueTypeOfVisitResponse?.Value) && (_keyValueTypeOfVisitResponse.Value.ToLower().Equals(Strings[LanguageKey.OtherVisit].ToLower()) || _keyValueTypeOfVisitResponse.Value.ToLower().Equals("Khác".ToLower())))
				{
					IsVisitTypeOther = true;
				}
				else
				{
					IsVisitTypeOther = false;
				}
			}
		}

		/// <summary>
		/// Opens the date popup at the last confirmed date. A default(DateTime) result is treated
		/// as a cancel and leaves StartDate unchanged.
		/// </summary>
		private async void OpenSelectStartDateHandler()
		{
			var startDateResult = await NavigationService.Navigate<PopupPickDateViewModel, DateTime, DateTime>(_selectedStartDate);
			if (startDateResult != default(DateTime))
			{
				_selectedStartDate = startDateResult;
				StartDate = _selectedStartDate;
			}
		}

		/// <summary>
		/// Nothing is sent unless every ValidateData rule passes. The type and reason keys parsed
		/// below were checked as non-empty there.
		/// </summary>
		private async void OnCreateVisitCommand()
		{
			var validateData = ValidateData();
			if (validateData)
			{
                ChildMasterViewModel.ShowIndicator();
                var visit = new Visit
				{
					Id = _visitId,
					CustomerId = Guid.Parse(_keyValueCustomerResponse.Key),
					ProUserContactText = ContactPerson,
					StartDate = StartDate.Value,
					VisitTypeId = Guid.Parse(_keyValueTypeOfVisitResponse.Key),
					VisitReasonId = Guid.Parse(_keyValueReasonOfVisitResponse.Key),
					Location = Location,
					Participants = Participant,
					VisitTypeOtherText = VisitTypeOtherText,
					VisitReasonOtherText = VisitReasonOtherText,
				};
				// Drops free text left over from an earlier "other" choice, so only the text for
				// the current selection is sent.
				if (!IsVisitTypeOther)
				{
					visit.VisitTypeOtherText = null;
				}
				if (!IsVisitReasonOther)
				{
					visit.VisitReasonOtherText = null;
				}
				var createResult = await _iVisitReportService.CreateVisit(visit);
				// The indicator is hidden before either message, so it never stays up after a
				// reply.
				ChildMasterViewModel.HideIndicator();
				// An empty id from the service is the only failure signal handled here.
				if (createResult == Guid.Empty)
				{
					ChildMasterViewModel.ShowMessage(Strings[LanguageKey.CreateVisitFail]);
				}
				else
				{
					ChildMasterViewModel.ShowMessage(IsUpdating == false ? Strings[LanguageKey.CreateVisitSuccess] : Strings[LanguageKey.UpdateVisitSuccess]);
					// The left menu icon depends on where this screen was opened from. From the
					// dashboard, it restores the bottom menu and the hamburger icon; otherwise it
					// shows a back arrow before closing.
					if (DataModel.JumpFromToCreateVisit == JumpFromToCreateVisit.DashboardView)
					{
						MasterViewModel.Instance.IsBottomMenuShown = true;
						ChildMasterViewModel.LeftIconType = MenuIcon.Hamburger;
					}
					else
					{
						ChildMasterViewModel.LeftIconType = MenuIcon.Back;
					}
					Close();
				}
			}
		}

		/// <summary>
		/// Checks run in a fixed order. The first failing rule shows its message and returns false,
		/// and true is returned only when all of them pass.
		/// </summary>
		private bool ValidateData()
		{
			if (string.IsNullOrEmpty(CustomersCode))
			{
				MasterViewModel.Instance.ShowMessage(Strings[LanguageKey.CustomerRequired]);
				return false;
			}
			if (string.IsNullOrEmpty(CustomerName))
			{
				MasterViewModel.Instance.ShowMessage(Strings[LanguageKey.CustomerRequired]);
				return false;
			}
			if (StartDate.HasValue == false)
			{
				MasterViewModel.Instance.ShowMessage(Strings[LanguageKey.StartDateRequired]);
				return false;
			}
			// Compares date parts only, through a string round trip of StartDate. For example, a
			// start of today at 09:00 checked at 15:00 compares equal (0) and passes, while
			// yesterday gives a negative result and fails.
			if (DateTime.Compare(DateTime.Parse(StartDate.ToString()).Date, DateTime.Now.Date) < 0)
			{
				MasterViewModel.Instance.ShowMessage(Strings[LanguageKey.StartGreaterThanNow]);
				return false;
			}
			// Optional fields are allowed to be empty, but no more than 100 characters; for
			// example, a 101-character contact is rejected.
			if (!string.IsNullOrEmpty(ContactPerson) && ContactPerson?.Length > 100)
			{
				MasterViewModel.Instance.ShowMessage(Strings[LanguageKey.ContactPersonMaxlength]);
				return false;
			}
			// TypeOfVisit is only set from the holder's value or alongside the holder in Prepare.
			// So when it is non-empty the holder exists, and the short-circuit avoids reading Key
			// from a null holder.
			if (string.IsNullOrEmpty(TypeOfVisit) || string.IsNullOrEmpty(_keyValueTypeOfVisitResponse.Key))
			{
				MasterViewModel.Instance.ShowMessage(Strings[LanguageKey.VisitTypeRequired]);
				return false;
			}
			// When "other" is selected, its free text becomes required as well as limited to 100
			// characters.
			if (IsVisitTypeOther && string.IsNullOrEmpty(VisitTypeOtherText))
			{
				MasterViewModel.Instance.ShowMessage(Strings[LanguageKey.VisitTypeRequired]);
				return false;
			}
			if (IsVisitTypeOther && !string.IsNullOrEmpty(VisitTypeOtherText) && VisitTypeOtherText?.Length > 100)
			{
				MasterViewModel.Instance.ShowMessage(Strings[LanguageKey.VisitTypeOtherMaxlength]);
				return false;
			}
			// Uses the same holder and short-circuit rule as the visit type check above.
			if (string.IsNullOrEmpty(ReasonOfVisit) || string.IsNullOrEmpty(_keyValueReasonOfVisitResponse.Key))
			{
				MasterViewModel.Instance.ShowMessage(Strings[LanguageKey.ReasonTypeRequired]);
				return false;
			}
			if (IsVisitReasonOther && string.IsNullOrEmpty(VisitReasonOtherText))
			{
				MasterViewModel.Instance.ShowMessage(Strings[LanguageKey.ReasonTypeRequired]);
				return false;
			}
			if (IsVisitReasonOther && !string.IsNullOrEmpty(VisitReasonOtherText) && VisitReasonOtherText?.Length > 100)
			{
				MasterViewModel.Instance.ShowMessage(Strings[LanguageKey.VisitGoalOtherMaxlength]);
				return false;
			}
			// Location is the only plain text field that is required; it is also capped at 100
			// characters.
			if (string.IsNullOrEmpty(Location))
			{
				MasterViewModel.Instance.ShowMessage(Strings[LanguageKey.VisitLocationRequired]);
				return false;
			}
			if (Location?.Length > 100)
			{
				MasterViewModel.Instance.ShowMessage(Strings[LanguageKey.VisitLocationMaxlength]);
				return false;
			}
			if (!string.IsNullOrEmpty(Participant) && Participant?.Length > 100)
			{
				MasterViewModel.Instance.ShowMessage(Strings[LanguageKey.ParticipantMaxlength]);
				return false;
			}
			return true;
		}

		/// <summary>
		/// A null detail means create mode. Otherwise it fills edit mode, creating any missing
		/// holder before writing its Key and Value.
		/// </summary>
		public override void Prepare(VisitResponse visitDetail)
		{
			if (visitDetail == null)
			{
				ButtonTitle = Strings[LanguageKey.CreateVisit];
				IsUpdating = false;
			}
			else
			{
				_visitId = visitDetail.Id;
				IsUpdating = true;
				ButtonTitle = Strings[LanguageKey.UpdateVisit];
				if (_keyValueTypeOfVisitResponse == null)
				{
					_keyValueTypeOfVisitResponse = new KeyValueCommonResponse();
				}

				if (_keyValueReasonOfVisitResponse == null)
				{
					_keyValueReasonOfVisitResponse = new KeyValueCommonResponse();
				}

				if (_keyValueCustomerResponse == null)
				{
					_keyValueCustomerResponse = new KeyValueCommonResponse();
				}

				// Falls back to the potential code when the visit has no customer code, and the
				// label switches to match. For example, an empty CustomerCode with a potential
				// code shows that code under the PotentialCode label.
				CustomersCode = string.IsNullOrEmpty(visitDetail.CustomerCode) ? visitDetail.PotentialCode : visitDetail.CustomerCode;
				CustomersCodeText = string.IsNullOrEmpty(visitDetail.CustomerCode) ? Strings[LanguageKey.PotentialCode] : Strings[LanguageKey.CusCode];
				CustomerName = visitDetail.CustomerName;
				ContactPerson = visitDetail.ProUserContactText;
				StartDate = visitDetail.StartDate;
				TypeOfVisit = visitDetail.VisitTypeText;
				VisitTypeOtherText = visitDetail.VisitTypeOtherText;
				// The "other" flags come from whether free text is present, not from comparing the
				// type or reason text as the popups do.
				IsVisitTypeOther = !string.IsNullOrEmpty(visitDetail.VisitTypeOtherText);
				// Ids are stored as strings so that OnCreateVisitCommand can parse them back with
				// Guid.Parse.
				_keyValueTypeOfVisitResponse.Key = visitDetail.VisitTypeId.ToString();
				_keyValueReasonOfVisitResponse.Key = visitDetail.VisitReasonId.ToString();
				_keyValueCustomerResponse.Key = visitDetail.CustomerId.ToString();
				_keyValueTypeOfVisitResponse.Value = visitDetail.VisitTypeText;
				_keyValueReasonOfVisitResponse.Value = visitDetail.VisitReasonText;
				_keyValueCustomerResponse.Value = visitDetail.CustomerName;
				_keyValueCustomerResponse.CustomerCode = visitDetail.CustomerCode;
				ReasonOfVisit = visitDetail.VisitReasonText;
				VisitReasonOtherText = visitDetail.VisitReasonOtherText;
				IsVisitReasonOther = !string.IsNullOrEmpty(visitDetail.VisitReasonOtherText);
				Location = visitDetail.Location;
				Participant = visitDetail.Participants;
			}
			// The screen title mirrors the button title in upper case for both modes.
			ChildMasterViewModel.Title = ButtonTitle.ToUpper();
		}

	}
}
