/*
 * Shared base for sales-volume list rows: every row exposes a display Name and a formatted
 * Quantity string, and the generic layer fills them by calling the subclass's Prepare from its
 * constructor.
 */
using EvbeNex.Core.Services.Implement;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.SalesVolumes;
using EvbeNex.Shared;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models;
using EvbeNex.Shared.Models.SalesVolumes;

namespace EvbeNex.Core.ViewModels.Items.SalesVolumes
{
    public abstract class BaseSalesVolumeItemViewModel : BaseItemViewModel
    {
        private string _quantity;
        public string Quantity
        {
            get => _quantity;
            set => SetProperty(ref _quantity, value);
        }

        private string _name;
        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }
    }

    public abstract class BaseSalesVolumeItemViewModel<T> : BaseSalesVolumeItemViewModel
    {
        public abstract void Prepare(T item);
        /// <summary>
        /// Prepare runs before the derived constructor body, so a subclass's Prepare must not rely
        /// on fields that body assigns.
        /// </summary>
        public BaseSalesVolumeItemViewModel(T item)
        {
            Prepare(item);
        }

        protected override void OnItemClick()
        {
        }
    }
}
