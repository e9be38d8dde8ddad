/*
 * Runs the visit filter screen: it receives the current VisitFilterResponse, seeds the customer,
 * visit type and start date selections from it, and returns an updated response when the screen
 * closes. Prepare must run before either closing command, because apply and reset both write into
 * the _visitFilterResponse instance that Prepare creates. Each selection missing from the input
 * falls back to a placeholder with a null Key and the localized "All" text. The two key-value
 * fields hold the live selection, and the display properties mirror their Value. Customer and
 * visit type are each changed through a popup, and the date through a date picker.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using EvbeNex.Core.Customs;
using EvbeNex.Core.DataModels.Responses;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Core.ViewModels.Popups;
using MvvmCross.ViewModels;
namespace EvbeNex.Core.ViewModels.Visits
{
	public class VisitFilterViewModel : ChildDetailViewModel<VisitFilterResponse, VisitFilterResponse>
	{
		private KeyValueCommonResponse _keyValueCustomerResponse;

		private KeyValueCommonResponse _keyValueTypeOfVisitResponse;

		private VisitFilterResponse _visitFilterResponse;

		/// <summary>
		/// Prepare sets StartDate on every branch, so this DateTime.Now initial value is always
		/// replaced before the view can use it.
		/// </summary>
		private DateTime? _startDate = DateTime.Now;

		/// <summary>
		/// Only the date picker sets this, so the picker opens at default(DateTime) until a date
		/// has been picked on this instance, even when Prepare seeded StartDate.
		/// </summary>
		private DateTime _selectedStartDate;

		private DateTime _selectedEndDate;

		private List<KeyValueCommonItemViewModel> _dropdownItemViewModel;

		private string _customer;

		private string _typeOfVisit;

		private ICommand _selectStartDateCommand;

		private ICommand _chooseCustomerCommand;

		private ICommand _chooseTypeOfVisitCommand;

		private ICommand _applyFilterCommand;

		private ICommand _resetFilterCommand;

		private string AllText => base.Strings["All"];

		public string FilterReset => base.Strings["FilterReset"];

		public string FilterTitle => base.Strings["Filter"].ToUpper();

		public List<KeyValueCommonItemViewModel> DropdownItemViewModels
		{
			get
			{
				return _dropdownItemViewModel;
			}
			set
			{
				SetProperty(ref _dropdownItemViewModel, value, "DropdownItemViewModels");
			}
		}

		public DateTime? StartDate
		{
			get
			{
				return _startDate;
			}
			set
			{
				SetProperty(ref _startDate, value, "StartDate");
			}
		}

		public string CustomerNameDisplay
		{
			get
			{
				return _customer;
			}
			set
			{
				SetProperty(ref _customer, value, "CustomerNameDisplay");
			}
		}

		public string TypeOfVisitDisplay
		{
			get
			{
				return _typeOfVisit;
			}
			set
			{
				SetProperty(ref _typeOfVisit, value, "TypeOfVisitDisplay");
			}
		}

		public ICommand SelectStartDateCommand => _selectStartDateCommand ?? (_selectStartDateCommand = new MvxLockedButtonCommand(OpenSelectStartDateHandler));

		public ICommand ChooseCustomerCommand => _chooseCustomerCommand ?? (_chooseCustomerCommand = new MvxLockedButtonCommand(OnChooseCustomerCommand));

		public ICommand ChooseTypeOfVisitCommand => _chooseTypeOfVisitCommand ?? (_chooseTypeOfVisitCommand = new MvxLockedButtonCommand(OnChooseTypeOfVisitCommand));

		public ICommand ApplyFilterCommand => _applyFilterCommand ?? (_applyFilterCommand = new MvxLockedButtonCommand(OnApplyFilterCommand));

		public ICommand ResetFilterCommand => _resetFilterCommand ?? (_resetFilterCommand = new MvxLockedButtonCommand(OnResetFilterCommand));

		public VisitFilterViewModel()
		{
		}

		public override void Prepare(VisitFilterResponse parameter)
		{
			// The add-customer icon in the shared header is hidden while the filter is shown.
			base.ChildMasterViewModel.IsAddCustomerIconShown = false;
			if (_visitFilterResponse == null)
			{
				_visitFilterResponse = new VisitFilterResponse();
			}
			if (parameter != null)
			{
				// A customer counts as chosen only when its Key is non-empty; its Key and Value
				// are copied into this view model's own instance instead of keeping a reference to
				// the parameter's object.
				if (parameter.Customer != null && !string.IsNullOrEmpty(parameter.Customer.Key))
				{
					if (_keyValueCustomerResponse == null)
					{
						_keyValueCustomerResponse = new KeyValueCommonResponse();
					}
					_keyValueCustomerResponse.Key = parameter.Customer.Key;
					_keyValueCustomerResponse.Value = parameter.Customer.Value;
					CustomerNameDisplay = parameter.Customer.Value;
				}
				else
				{
					SetDefaultCustomer();
				}
				if (parameter.TypeOfVisit != null && !string.IsNullOrEmpty(parameter.TypeOfVisit.Key))
				{
					if (_keyValueTypeOfVisitResponse == null)
					{
						_keyValueTypeOfVisitResponse = new KeyValueCommonResponse();
					}
					_keyValueTypeOfVisitResponse.Key = parameter.TypeOfVisit.Key;
					_keyValueTypeOfVisitResponse.Value = parameter.TypeOfVisit.Value;
					TypeOfVisitDisplay = parameter.TypeOfVisit.Value;
				}
				else
				{
					SetDefautVisitType();
				}
				// DateTime.MinValue is treated the same as no date, so an input of 0001-01-01
				// leaves StartDate null.
				if (parameter.StartDate.HasValue && !parameter.StartDate.Equals(DateTime.MinValue))
				{
					StartDate = parameter.StartDate;
				}
				else
				{
					StartDate = null;
				}
			}
			else
			{
				SetDefautVisitType();
				SetDefaultCustomer();
				StartDate = null;
			}
		}

		protected override void UnRegisterEvent()
		{
		}

		/// <summary>
		/// A null Key marks "no customer filter", and VisitListViewModel counts only keyed
		/// customers. A new object is created instead of clearing the old one, which the popup may
		/// have returned.
		/// </summary>
		private void SetDefaultCustomer()
		{
			_keyValueCustomerResponse = new KeyValueCommonResponse();
			_keyValueCustomerResponse.Key = null;
			CustomerNameDisplay = (_keyValueCustomerResponse.Value = base.Strings["All"]);
		}

		private void SetDefautVisitType()
		{
			_keyValueTypeOfVisitResponse = new KeyValueCommonResponse();
			_keyValueTypeOfVisitResponse.Key = null;
			TypeOfVisitDisplay = (_keyValueTypeOfVisitResponse.Value = base.Strings["All"]);
		}

		private async void OnChooseCustomerCommand()
		{
			// The current selection is passed into the popup. A null result means it was
			// dismissed, and the previous selection is kept.
			KeyValueCommonResponse result = await base.NavigationService.Navigate<PopupSelectCustomerViewModel, KeyValueCommonResponse, KeyValueCommonResponse>(_keyValueCustomerResponse);
			if (result == null)
			{
				return;
			}
			_keyValueCustomerResponse = result;
			CustomerNameDisplay = _keyValueCustomerResponse?.Value;
		}

		private async void OnChooseTypeOfVisitCommand()
		{
			// Same pattern as the customer popup: a null result leaves the current visit type
			// untouched.
			KeyValueCommonResponse result = await base.NavigationService.Navigate<PopupTypeOfVisitViewModel, KeyValueCommonResponse, KeyValueCommonResponse>(_keyValueTypeOfVisitResponse);
			if (result == null)
			{
				return;
			}
			_keyValueTypeOfVisitResponse = result;
			TypeOfVisitDisplay = _keyValueTypeOfVisitResponse?.Value;
		}

		/// <summary>
		/// Placeholder "All" selections go out with a null Key, so the caller can tell them apart
		/// from real choices.
		/// </summary>
		private void OnApplyFilterCommand()
		{
			_visitFilterResponse.Customer = _keyValueCustomerResponse;
			_visitFilterResponse.TypeOfVisit = _keyValueTypeOfVisitResponse;
			_visitFilterResponse.StartDate = StartDate;
			SetResult(_visitFilterResponse);
			Close();
		}

		/// <summary>
		/// Reset still returns a non-null response, so the caller applies it and reloads instead of
		/// treating it as a cancel. Besides clearing the fields, it sets visitReportStatus to Sent.
		/// </summary>
		private void OnResetFilterCommand()
		{
			_visitFilterResponse.Customer = null;
			_visitFilterResponse.TypeOfVisit = null;
			_visitFilterResponse.StartDate = null;
			_visitFilterResponse.visitReportStatus = Shared.Enums.VisitReportStatus.Sent;
			SetResult(_visitFilterResponse);
			Close();
		}

		private async void OpenSelectStartDateHandler()
		{
			DateTime result = await base.NavigationService.Navigate<PopupPickDateViewModel, DateTime, DateTime>(_selectedStartDate);
			// A default(DateTime) result is read as a cancelled picker, and StartDate keeps its
			// previous value.
			if (result != default(DateTime))
			{
				_selectedStartDate = result;
				StartDate = result;
			}
		}
	}
}
