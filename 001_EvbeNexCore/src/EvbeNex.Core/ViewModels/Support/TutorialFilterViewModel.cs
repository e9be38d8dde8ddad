/*
 * Edits the tutorial list filter: a title text, a topic, a period and a favorites-only flag. The
 * Topic and Period rows each open an options popup through OnFilterSelected and write the pick
 * back into the row. OK builds a GuidanceFilter, stores it in DataModel.TutorialFilter and
 * publishes a TutorialFilterMessage. Cancel puts back the row values saved at the last apply, and
 * Reset restores defaults and applies them under the title passed to Prepare. A static snapshot
 * list and a static product name keep the last applied values between these steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using EvbeNex.Core.Enums;
using EvbeNex.Core.Messages;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Core.ViewModels.Popups;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using MvvmCross.Commands;

namespace EvbeNex.Core.ViewModels.Support
{
    public class TutorialFilterViewModel : ChildDetailViewModel<string>
    {
        /// <summary>
        /// Title passed in through Prepare. Reset applies its filter under this title and compares
        /// it with the favorites label.
        /// </summary>
        private string _oldBrandName;
        private bool _isFilterFavorite;
        private string _productNameText;
        private List<FilterItemTutorialViewModel> _filterItemViewModels;
        private List<FilterOptionItemViewModel> _filterOptionItemViewModels;
        protected bool IsNavigatedFromFavorite;
        /// <summary>
        /// Static snapshot of the row values as of the last apply, which Cancel copies back into
        /// the live rows. The constructor replaces it with fresh rows on each new instance.
        /// </summary>
        private static List<FilterItemTutorialViewModel> _currentFilterItemViewModels;
        /// <summary>
        /// Static, so the title text saved by one instance is shown again by the next instance's
        /// constructor.
        /// </summary>
        public static string _currentProductName;
        private string _allText => Strings["All"];

        public string ProductName => Strings["FilterTitle"];

        public string FilterFavorite => Strings["TutorialFilterFavorite"];

        public string FilterProduct => Strings["FilterTutorial"].ToUpper();

        public string FilterReset => Strings["FilterReset"];

        public bool IsFilterFavorite
        {
            get => _isFilterFavorite;
            set
            {
                _isFilterFavorite = value;
                RaisePropertyChanged(() => IsFilterFavorite);
            }
        }

        public string ProductNameText
        {
            get => _productNameText;
            set
            {
                _productNameText = value;
                RaisePropertyChanged(() => ProductNameText);
            }
        }

        public List<FilterItemTutorialViewModel> FilterItemViewModels
        {
            get => _filterItemViewModels;
            set
            {
                _filterItemViewModels = value;
                RaisePropertyChanged(() => FilterItemViewModels);
            }
        }

        public List<FilterOptionItemViewModel> FilterOptionItemViewModels
        {
            get => _filterOptionItemViewModels;
            set
            {
                _filterOptionItemViewModels = value;
                RaisePropertyChanged(() => FilterOptionItemViewModels);
            }
        }

        Guid SelectedTopicId => FilterItemViewModels.FirstOrDefault(f => f.FilterItemType == TutorialFilterType.Topic).FilterId;

        /// <summary>
        /// Holds a period index packed by ToGuid rather than a real GUID; Filter unpacks it back to
        /// a number.
        /// </summary>
        Guid SelectedPeriod => FilterItemViewModels.FirstOrDefault(f => f.FilterItemType == TutorialFilterType.Period).FilterId;

        public MvxCommand FavoriteCheckboxCommand { get; private set; }

        public MvxCommand ResetFilterCommand { get; private set; }

        public TutorialFilterViewModel(IProductService productService)
        {
            InitFilterPopup();
            // Starts from the favorites flag of the filter held in DataModel, so reopening the
            // filter shows what is applied.
            IsFilterFavorite = DataModel.TutorialFilter.OnlyFavourited;
            ProductNameText = _currentProductName;
        }

        private void InitFilterPopup()
        {
            // Live rows bound to the view; each row calls OnFilterSelected with its own type.
            _filterItemViewModels = new List<FilterItemTutorialViewModel>
            {
                new FilterItemTutorialViewModel(OnFilterSelected, TutorialFilterType.Topic),
                new FilterItemTutorialViewModel(OnFilterSelected, TutorialFilterType.Period),
            };

            _currentFilterItemViewModels = new List<FilterItemTutorialViewModel>
            {
                new FilterItemTutorialViewModel(OnFilterSelected, TutorialFilterType.Topic),
                new FilterItemTutorialViewModel(OnFilterSelected, TutorialFilterType.Period),
            };

            FavoriteCheckboxCommand = new MvxCommand(OnFavoriteCheckboxCommand);
            ResetFilterCommand = new MvxCommand(OnResetFilterCommand);
        }

        /// <summary>
        /// Copies the snapshot values into the live rows by position, which relies on both lists
        /// holding Topic then Period in that order. It then points the snapshot field at the live
        /// list itself and saves the title text into the static field.
        /// </summary>
        private void CloseFilter()
        {
            var i = 0;
            foreach (var item in _currentFilterItemViewModels)
            {
                FilterItemViewModels[i].FilterValue = item.FilterValue;
                FilterItemViewModels[i].FilterId = item.FilterId;
                i++;
            }
            _currentFilterItemViewModels = _filterItemViewModels;
            _currentProductName = _productNameText;
        }

        private void OnFavoriteCheckboxCommand()
        {
            IsFilterFavorite = !IsFilterFavorite;
        }

        public GuidanceFilter FilterData { get; set; }

        /// <summary>
        /// A fresh snapshot is created before Filter, which copies the reset row values into it.
        /// The filter is applied under the Prepare title, and the screen closes without going
        /// through the OK handler.
        /// </summary>
        protected void OnResetFilterCommand()
        {
            ResetFilterData();
            _currentFilterItemViewModels = new List<FilterItemTutorialViewModel>
            {
                new FilterItemTutorialViewModel(OnFilterSelected, TutorialFilterType.Topic),
                new FilterItemTutorialViewModel(OnFilterSelected, TutorialFilterType.Period),
            };

            Filter(_oldBrandName);
            Close();
        }

        private void ResetFilterData()
        {
            ProductNameText = null;
            // The favorites list uses this same uppercased label as its topic title, so resetting
            // from there keeps favorites-only on.
            if (_oldBrandName == Strings["TutorialFavorite"].ToUpper())
            {
                IsFilterFavorite = true;
            }
            else
            {
                IsFilterFavorite = false;
            }

            foreach (var item in FilterItemViewModels)
            {
                // Inside a topic list the topic choice survives a reset: only its id is set, and
                // its displayed value is left as it was.
                if (item.FilterItemType == TutorialFilterType.Topic && DataModel.SelectedTutorialTopicId != Guid.Empty)
                {
                    item.FilterId = DataModel.SelectedTutorialTopicId;
                }
                else
                {
                    item.FilterValue = _allText;
                    item.FilterId = Guid.Empty;
                }
            }
        }
        private TutorialFilterType _selectedFilterType;

        /// <summary>
        /// Async void, called by a row. The type is stored in a field so the row can be found again
        /// after the popup's await.
        /// </summary>
        private async void OnFilterSelected(TutorialFilterType filterType)
        {
            //Set title first
            var optionTitle = "";
            _selectedFilterType = filterType;
            switch (filterType)
            {
                case TutorialFilterType.Topic:
                    optionTitle = Strings["Topic"];
                    var selectTopicId = SelectedTopicId;
                    // Each option gets the currently chosen id so it can mark itself as selected.
                    FilterOptionItemViewModels = DataModel.GuidanceTopics?.Select(brand =>
                        new FilterOptionItemViewModel(brand.Name, brand.Id, selectTopicId)).ToList();
                    break;
                case TutorialFilterType.Period:
                    optionTitle = Strings["Period"];
                    var selectPeriod = SelectedPeriod;
                    // Period options carry their index through ToGuid: All is 0, 7 days 1, 30 days
                    // 2, 60 days 3 and 90 days 4. ToGuid(0) equals Guid.Empty, so a reset row
                    // matches All.
                    FilterOptionItemViewModels = new List<FilterOptionItemViewModel>
                    {
                        new FilterOptionItemViewModel(Strings["All"], ToGuid(0), SelectedPeriod),
                        new FilterOptionItemViewModel(Strings["Filter7Days"], ToGuid(1), SelectedPeriod),
                        new FilterOptionItemViewModel(Strings["Filter30Days"], ToGuid(2), SelectedPeriod),
                        new FilterOptionItemViewModel(Strings["Filter60Days"], ToGuid(3), SelectedPeriod),
                        new FilterOptionItemViewModel(Strings["Filter90Days"], ToGuid(4), SelectedPeriod),
                    };
                    break;
            }

            var param = new PopupToolsOptionParam
            {
                DataSource = FilterOptionItemViewModels.ToList(),
                PopupTitle = optionTitle
            };

            var result = await NavigationService.Navigate<PopupToolsOptionViewModel, PopupToolsOptionParam, FilterOptionItemViewModel>(param);

            // A null result leaves the row unchanged.
            if (result != null)
            {
                FilterItemViewModels.FirstOrDefault(item => item.FilterItemType == _selectedFilterType).FilterValue = result.Name;
                FilterItemViewModels.FirstOrDefault(item => item.FilterItemType == _selectedFilterType).FilterId = result.Id;
            }
        }

        protected override void UnRegisterEvent()
        {

        }

        protected override void OnCancelClickHandler()
        {
            // Restores the last applied rows before closing, so picks made without OK are dropped.
            CloseFilter();
            base.OnCancelClickHandler();
        }

        protected override void OnOkClickHandler()
        {
            Filter(Strings["Filtering"].ToUpper());
            base.OnOkClickHandler();
        }

        /// <summary>
        /// Applies the current choices and syncs the snapshot, so a later Cancel returns to these
        /// values; brandName becomes the TitleText of the filtered list.
        /// </summary>
        private void Filter(string brandName)
        {
            // An empty title becomes null. Period reverses ToGuid by reading the Guid's 16 bytes
            // as a little-endian integer: ToGuid(2) gives bytes 02 00 00 … 00, which read back as
            // 2 and are cast to FilterTime. This round trip relies on BitConverter producing
            // little-endian bytes.
            FilterData = new GuidanceFilter
            {
                Title = string.IsNullOrEmpty(ProductNameText) ? null : ProductNameText,
                TopicId = SelectedTopicId,
                OnlyFavourited = IsFilterFavorite,
                Period = (FilterTime)(int) new BigInteger(SelectedPeriod.ToByteArray()),
                TitleText = brandName
            };
            DataModel.TutorialFilter = FilterData;
            var count = 0;
            // Copies live row values into the snapshot by position; CloseFilter then copies them
            // back, so both end up equal.
            foreach (var item in FilterItemViewModels)
            {
                _currentFilterItemViewModels[count].FilterValue = item.FilterValue;
                _currentFilterItemViewModels[count].FilterId = item.FilterId;
                count++;
            }
            var message = new TutorialFilterMessage(this, FilterData);
            Messenger.Publish(message);
            CloseFilter();
        }

        public override void Prepare(string parameter)
        {
            _oldBrandName = parameter;
        }

        public override void OnActive()
        {
            base.OnActive();
            MasterViewModel.Instance.UpdateTitle(Strings["Filter"].ToUpper());
        }
        /// <summary>
        /// Convert the given int to a GUID object.
        /// </summary>
        /// <param name="value"></param>
        /// <returns>Guid equivalent of the int.</returns>
        public static Guid ToGuid(int value)
        {
            // The int's four bytes from BitConverter fill the start of the array and the rest stay
            // zero, so ToByteArray gives the int back.
            var bytes = new byte[16];
            BitConverter.GetBytes(value).CopyTo(bytes, 0);
            return new Guid(bytes);
        }
    }
}
