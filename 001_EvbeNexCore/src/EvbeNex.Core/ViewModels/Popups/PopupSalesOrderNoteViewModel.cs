/*
 * Supplies sales order notes to the base note popup by asking the order service, passed to the
 * base constructor, for the notes of the given sales order id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupSalesOrderNoteViewModel : BasePopupNoteViewModel
    {
        public PopupSalesOrderNoteViewModel(IOrderService orderService) : base(orderService)
        {
        }
        
        protected override async Task<List<NoteDto>> GetNotes(string salesOrderId)
        {
            return await OrderService.GetSalesOrderNotes(salesOrderId);
        }
    }
}
