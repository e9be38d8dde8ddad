/*
 * Reuses every part of OrderView unchanged, under its own view type.
 */
using Android.Views;
using EvbeNex.Core.Enums;
using EvbeNex.Core.ViewModels.Orders;
using EvbeNex.Droid.Helpers;
using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Orders
{
    public class EditOrderView : OrderView
    {
    }
}
