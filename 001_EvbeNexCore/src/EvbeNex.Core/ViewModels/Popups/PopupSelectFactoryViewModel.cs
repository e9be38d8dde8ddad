/*
 * Lists the factories from DataModel.FactoryDtos, marks the one whose Id matches the passed
 * factory, and on OK returns the selected factory, or null if none is selected.
 */
using System.Collections.Generic;
using System.Linq;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Popups
{
    /// <summary>
    /// Popup to choose the factory (taking area) among the factories of the selected customer code (DataModel.FactoryDtos)
    /// </summary>
    public class PopupSelectFactoryViewModel : PopupViewModel<FactoryDto, FactoryDto>
    {
        private List<FactoryItemViewModel> _factoryItemViewModels;

        public string PopupTitle => Strings["TakingArea"].ToUpper();

        public List<FactoryItemViewModel> FactoryItemViewModels
        {
            get => _factoryItemViewModels;
            set => SetProperty(ref _factoryItemViewModels, value);
        }

        public override void Prepare(FactoryDto selectedFactory)
        {
            // A null DataModel.FactoryDtos gives an empty list. A null selectedFactory leaves
            // every item unselected.
            FactoryItemViewModels = DataModel.FactoryDtos?
                .Select(f => new FactoryItemViewModel(f, f.Id == selectedFactory?.Id))
                .ToList() ?? new List<FactoryItemViewModel>();
        }

        protected override void OnOkClickHandler()
        {
            SetResult(FactoryItemViewModels?.FirstOrDefault(i => i.IsSelected)?.Factory);
            base.OnOkClickHandler();
        }

        protected override void UnRegisterEvent()
        {
        }
    }
}
