/*
 * Single-select popup listing orders by their SONumber, with a QR value on each item. Name is an
 * alias that reads and writes SONumber, so the two always hold the same value.
 */
using EvbeNex.Core.Models;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Shared.Models;
using MvvmCross.ViewModels;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class OrderQRCodeSelectPopupItemViewModel : SingleSelectPopupItemViewModel
    {
        public string QR { get; set; }
        public string SONumber { get; set; }

        public string Name { get => SONumber; set => SONumber = value; }
    }

    public class OrderQRCodeSelectPopupViewModel : SingleSelectPopupViewModel<OrderQRCodeSelectPopupItemViewModel>
    {
        public override string PopupTitle => Strings["SelectOrderCode"].ToUpper();
    }
}
