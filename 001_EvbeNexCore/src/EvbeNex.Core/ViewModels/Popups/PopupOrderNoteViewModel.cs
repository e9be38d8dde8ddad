/*
 * Note popup for orders that fetches notes through the order service. The string id is parsed with
 * new Guid, which throws FormatException when the text is not in Guid form.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvbeNex.Core.Services;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupOrderNoteViewModel : BasePopupNoteViewModel
    {
        public PopupOrderNoteViewModel(
            IOrderService orderService) : base(orderService)
        {
        }

        protected override async Task<List<NoteDto>> GetNotes(string orderId)
        {
            return await OrderService.GetOrderNotes(new Guid(orderId));
        }
    }
}
