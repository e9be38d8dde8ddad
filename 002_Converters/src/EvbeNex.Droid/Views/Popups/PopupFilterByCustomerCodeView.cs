/*
 * Filter-by-customer-code popup that behaves exactly like the customer-code selection popup.
 */
using Bumptech.Glide;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;

namespace EvbeNex.Droid.Views.Popups
{
    public class PopupFilterByCustomerCodeView : PopupSelectCustomerCodeView
    {
    }
}
