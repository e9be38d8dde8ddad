/*
 * A salesperson's sales volume screen that extends SalesVolumeBaseView with a customer info layout
 * and list. InitView caches both views after the base class's lookup. CreateBinding then adds
 * bindings for the CDN code, customer code and list count on top of the base class's bindings.
 * Each code setter passes its new value along with the stored other code to
 * ShowHideCustomerSalesVolume, which chooses between the customer info layout and the inherited
 * customer-code layout. The count setter resizes the list through the inherited
 * SetSalesVolumeListViewHeight.
 */
using Android.Content;
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;

using MvvmCross.Plugin.Visibility;
using MvvmCross.Binding.BindingContext;

using EvbeNex.Core.ViewModels.SalesVolumes;

using System.Linq.Expressions;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Helpers;

namespace EvbeNex.Droid.Views.SalesVolume
{
		public class SalesVolumeForSalesView : SalesVolumeBaseView
    {
        #region Props
        protected override int LayoutId => Resource.Layout.SalesForSalesView_V3;

        private LinearLayout _customerInfoSalesVolumeLayout;
        private CustomMvxListView _customerInfoListView;

        private string _customerCDNCode;
        public string CustomerCDNCode
        {
            get { return _customerCDNCode; }
            set
            {
                _customerCDNCode = value;
                // Uses the customer code stored so far, so whichever of the two bindings arrives
                // last decides the final visibility.
                ShowHideCustomerSalesVolume(value, CustomerCode);
            }
        }

        private string _customerCode;
        public string CustomerCode
        {
            get { return _customerCode; }
            set
            {
                _customerCode = value;
                ShowHideCustomerSalesVolume(CustomerCDNCode, value);
            }
        }

        private int _customerInfoListCount;
        public int CustomerInfoListCount
        {
            get { return _customerInfoListCount; }
            set
            {
                _customerInfoListCount = value;
                // Passes the item count so the inherited helper can size the list; this needs
                // _customerInfoListView to have been set in InitView.
                SetSalesVolumeListViewHeight(_customerInfoListView, value);
            }
        }

        #endregion Props

        #region Override methods

        protected override void InitView(View view)
        {
            // The base class's lookup runs first so that inherited views such as
            // CustomerCodeSalesVolumeLayout exist before any setter uses them.
            base.InitView(view);
            _customerInfoSalesVolumeLayout = view.FindViewById<LinearLayout>(Resource.Id.v3_sales_status_customer_laout);
            _customerInfoListView = view.FindViewById<CustomMvxListView>(Resource.Id.v3_sales_status_customer_code_listview);
        }

        protected override void CreateBinding()
        {
            // Keeps the base class's bindings and then adds the three bindings below.
            base.CreateBinding();
            var set = this.CreateBindingSet<SalesVolumeForSalesView, SalesVolumeForSalesViewModel>();

            set.Bind(this)
             .For(v => v.CustomerCDNCode)
             .To(vm => vm.CustomerCDNCode);

            set.Bind(this)
             .For(v => v.CustomerCode)
             .To(vm => vm.CustomerCode);

            set.Bind(this)
             .For(v => v.CustomerInfoListCount)
             .To(vm => vm.CustomerInfoListCount);

            set.Apply();
        }

        protected override void Dispose(bool disposing)
        {
            // The cached views are released only on an explicit dispose; the base class's Dispose
            // runs in both cases.
            if (disposing)
            {
                if (_customerInfoListView != null)
                {
                    _customerInfoListView.Dispose();
                    _customerInfoListView = null;
                }
                if (_customerInfoSalesVolumeLayout != null)
                {
                    _customerInfoSalesVolumeLayout.Dispose();
                    _customerInfoSalesVolumeLayout = null;
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Helper methods

        /// <summary>
        /// Both codes empty shows the customer info layout and hides the code layout. A CDN code
        /// with no customer code does the reverse. Both codes set hides both layouts. An empty CDN
        /// code with a customer code set matches no branch, so both layouts keep their current
        /// visibility.
        /// </summary>
        private void ShowHideCustomerSalesVolume(string cdnCode, string customerCode)
        {
            var isCDNCodeNull = string.IsNullOrEmpty(cdnCode);
            var isCusCodeNull = string.IsNullOrEmpty(customerCode);
            if (isCDNCodeNull && isCusCodeNull)
            {
                _customerInfoSalesVolumeLayout.Visibility = Android.Views.ViewStates.Visible;
                CustomerCodeSalesVolumeLayout.Visibility = Android.Views.ViewStates.Gone;
            }
            else if (!isCDNCodeNull && isCusCodeNull)
            {
                _customerInfoSalesVolumeLayout.Visibility = Android.Views.ViewStates.Gone;
                CustomerCodeSalesVolumeLayout.Visibility = Android.Views.ViewStates.Visible;
            }
            else if (!isCDNCodeNull && !isCusCodeNull)
            {
                _customerInfoSalesVolumeLayout.Visibility = Android.Views.ViewStates.Gone;
                CustomerCodeSalesVolumeLayout.Visibility = Android.Views.ViewStates.Gone;
            }
        }
        #endregion
    }
}
