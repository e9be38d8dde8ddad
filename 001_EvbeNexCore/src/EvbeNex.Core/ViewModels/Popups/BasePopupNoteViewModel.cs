/*
 * Loads and shows a popup's note history for an id: Prepare shows the busy indicator, awaits the
 * subclass's GetNotes, turns each note into a NoteItemViewModel and then hides the indicator.
 * Subclasses only decide where the notes come from.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Core.ViewModels.Base;

namespace EvbeNex.Core.ViewModels.Popups
{
    public abstract class BasePopupNoteViewModel : PopupViewModel<string>
    {
        protected readonly IOrderService OrderService;
        public BasePopupNoteViewModel(IOrderService orderService) {
            OrderService = orderService;
        }
        public string Title
        {
            get { return Strings["NoteHistory"].ToUpper(); }
        }

        /// <summary>
        /// Being async void, Prepare returns to its caller before the notes arrive. A null or empty
        /// id skips both the indicator and the load.
        /// </summary>
        public override async void Prepare(string id)
        {
            if (string.IsNullOrEmpty(id))
                return;

            ChildMasterViewModel.ShowIndicator();
            LoadNotes(await GetNotes(id));
            ChildMasterViewModel.HideIndicator();
        }

        protected abstract Task<List<NoteDto>> GetNotes(string id);

        /// <summary>
        /// A null or empty list leaves NoteItemViewModels as it was, so an earlier list or null
        /// stays bound.
        /// </summary>
        private void LoadNotes(List<NoteDto> notes)
        {
            if (notes != null && notes.Any())
            {
                // The time is written day/month/year, then three spaces, then 24-hour hours and
                // minutes.
                NoteItemViewModels = notes.Select(o => new NoteItemViewModel(o.Note, o.SaleAccountantName, o.UpdatedTime.ToString("dd/MM/yyyy   HH:mm")))?.ToList();
            }
        }

        List<NoteItemViewModel> _noteItemViewModels;
        public List<NoteItemViewModel> NoteItemViewModels
        {
            get => _noteItemViewModels;
            set
            {
                SetProperty(ref _noteItemViewModels, value);
            }
        }
        protected override void UnRegisterEvent() { }
    }
}
