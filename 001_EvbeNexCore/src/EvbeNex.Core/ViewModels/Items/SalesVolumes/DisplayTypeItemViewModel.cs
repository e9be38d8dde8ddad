/*
 * Single-choice list entry pairing a shown label with a SalesVolumesDisplayType value; its state
 * and selection come from SingleChoiceItemViewModel, and it starts unchecked unless isChecked is
 * passed.
 */
using EvbeNex.Core.ViewModels.SalesVolumes;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Enums.SalesVolumes;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Items.SalesVolumes
{
    public class DisplayTypeItemViewModel : SingleChoiceItemViewModel<SalesVolumesDisplayType>
    {
        public DisplayTypeItemViewModel(string name, SalesVolumesDisplayType salesVolumeDisplayType, bool isChecked = false) : base(name, salesVolumeDisplayType, isChecked)
        {
        }
    }
}
