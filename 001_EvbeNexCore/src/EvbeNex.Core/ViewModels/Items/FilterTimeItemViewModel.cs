/*
 * A time filter option row. A static reference shared by all instances allows one selected time at
 * a time. The initial selection is taken from DataModel.TempFilterTime, and a tap can select the
 * row but never deselect it.
 */
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Enums;

namespace EvbeNex.Core.ViewModels.Items
{
    public class FilterTimeItemViewModel : BaseItemViewModel
    {
        private bool _isSelected;
        private static FilterTimeItemViewModel _selectedViewModel;
        public FilterTime Time;
        public string Name { get; private set; }
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                RaisePropertyChanged(() => IsSelected);
                // For example, with Today selected and Week tapped: Week becomes true, Today is
                // set false without recursing, and the reference moves to Week.
                if (value)
                {
                    if (_selectedViewModel != null && _selectedViewModel != this)
                    {
                        _selectedViewModel.IsSelected = false;
                    }
                    _selectedViewModel = this;
                }
            }
        }
        public FilterTimeItemViewModel(FilterTime time)
        {
            Time = time;
            // The label is looked up by the time enum's member name.
            Name = Strings[time.ToString()];
            IsSelected = time == DataModel.TempFilterTime;
        }

        protected override void OnItemClick()
        {
            if (!IsSelected)
            {
                IsSelected = true;
            }
        }
    }
}
