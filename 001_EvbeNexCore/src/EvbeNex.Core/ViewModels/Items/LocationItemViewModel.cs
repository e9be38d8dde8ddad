/*
 * A single-choice list row carrying a Location. Its label, value and initial selection go straight
 * to the generic base.
 */
using EvbeNex.Core.DataModels;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Items
{
    public class LocationItemViewModel : SingleChoiceItemViewModel<Location>
    {
        public LocationItemViewModel(string name, Location location, bool isSelected = false) : base(name, location, isSelected)
        {

        }
    }
}
