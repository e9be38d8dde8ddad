/*
 * Abstract base for Guid-keyed filter rows. It holds the title, the displayed value and the chosen
 * id, with change notification on the title and value. A new row starts with the localized "All"
 * and an empty id, and subclasses overwrite these when a choice exists.
 */
using System;
namespace EvbeNex.Core.ViewModels.Items
{
    public abstract class FilterItemViewModel : BaseItemViewModel
    {
        private string _filterTitle;
        private string _filterValue;
        protected FilterItemViewModel()
        {
            // Set on the field, not the property, so no change notification is raised during
            // construction.
            _filterValue = Strings["All"];
            FilterId = Guid.Empty;
        }
        public Guid FilterId { get; set; }

        public string FilterTitle
        {
            get
            {
                return _filterTitle;
            }

            set
            {
                _filterTitle = value;
                RaisePropertyChanged(() => FilterTitle);
            }
        }

        public string FilterValue
        {
            get
            {
                return _filterValue;
            }

            set
            {
                _filterValue = value;
                RaisePropertyChanged(() => FilterValue);
            }
        }
    }
}
