/*
 * A detail view whose list uses an adapter that picks the row layout from the type of each item.
 * InitView sets this adapter on the itemList view, together with the view's binding context.
 */
using Android.Content;
using Android.Views;
using EvbeNex.Core.ViewModels.CustomerPro.Items;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace EvbeNex.Droid.Views.CustomerPro
{
    /// <summary>The dashboard of a Pro customer: its cards, notification categories and order updates, each row in the layout of its kind.</summary>
    public class ProCustomerView : DetailView
    {
        protected override int LayoutId => Resource.Layout.ProCustomerView;

        protected override void InitView(View view)
        {
            view.FindViewById<MvxListView>(Resource.Id.itemList).Adapter = new ProCustomerItemAdapter(Context, (IMvxAndroidBindingContext)BindingContext);
        }

        private class ProCustomerItemAdapter : MvxAdapter
        {
            public ProCustomerItemAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
            {
            }

            /// <summary>
            /// The templateId from the caller is ignored. The layout is chosen from the runtime
            /// type of the item instead.
            /// </summary>
            protected override View GetBindableView(View convertView, object source, ViewGroup parent, int templateId)
            {
                return base.GetBindableView(convertView, source, parent, TemplateIdOf(source));
            }

            /// <summary>
            /// The cases are tested in order. An item of any other type, including null, falls
            /// through to the order-updates layout.
            /// </summary>
            private static int TemplateIdOf(object item)
            {
                switch (item)
                {
                    case CurrentAccountReceivableItemViewModel _: return Resource.Layout.CurrentAccountReceivableItemView;
                    case SalesVolumeItemViewModel _: return Resource.Layout.SalesVolumeItemView;
                    case CustomerCodeDiscountItemViewModel _: return Resource.Layout.CustomerCodeDiscountItemView;
                    case NotificationHeaderItemViewModel _: return Resource.Layout.NotificationHeaderItemView;
                    case NotificationListItemViewModel _: return Resource.Layout.NotificationListItemView;
                    default: return Resource.Layout.OrderUpdatesNotificationItemView;
                }
            }
        }
    }
}
