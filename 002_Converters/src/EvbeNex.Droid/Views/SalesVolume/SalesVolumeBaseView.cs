/*
 * Shows sales volume figures as three lists and a line chart, all bound from
 * SalesVolumeBaseViewModel. InitView finds the three CustomMvxListView controls, the customer-code
 * layout and the LineChart. CreateBinding then binds three item counts and the chart data. Each
 * count setter resizes its list straight away, so InitView must run before any bound value
 * arrives. Every list gets a fixed height worked out from its item count rather than its content.
 * Dispose releases the three lists.
 */
using Android.Runtime;
using Android.Views;
using Android.Widget;
using EvbeNex.Core.ViewModels.SalesVolumes;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Controls.Charts;
using EvbeNex.Droid.Helpers;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;

namespace EvbeNex.Droid.Views.SalesVolume
{
    public class SalesVolumeBaseView : ChildDetailView
    {
        protected override int LayoutId => Resource.Layout.view_salesvolume_base;

        /// <summary>
        /// Protected so that derived views can reach the customer-code section found in InitView.
        /// </summary>
        protected LinearLayout CustomerCodeSalesVolumeLayout;
        CustomMvxListView _productCodeList;
        CustomMvxListView _productCategoryList;
        CustomMvxListView _customerCodeSalesVolumeList;
        LineChart _lineChart;

        /// <summary>
        /// Backing fields for the bound counts; each setter stores the value and then resizes the
        /// matching list.
        /// </summary>
        int _productCodeListCount;
        int _productCategoryListCount;
        int _customerCodeListCount;

        public int ProductCodeListCount
        {
            get
            {
                return _productCodeListCount;
            }
            set
            {
                // Setting the count resizes the product code list at once, so _productCodeList
                // must already have been found by InitView.
                _productCodeListCount = value;
                SetSalesVolumeListViewHeight(_productCodeList, value);
            }
        }

        public int ProductCategoryListCount
        {
            get
            {
                return _productCategoryListCount;
            }
            set
            {
                _productCategoryListCount = value;
                SetSalesVolumeListViewHeight(_productCategoryList, value);
            }
        }

        public int CustomerCodeListCount
        {
            get
            {
                return _customerCodeListCount;
            }
            set
            {
                _customerCodeListCount = value;
                SetSalesVolumeListViewHeight(_customerCodeSalesVolumeList, value);
            }
        }

        /// <summary>
        /// Sets the height to the item count times the DielementListHeaderHight dimension, plus
        /// half of that dimension, cut to whole pixels. With a 40 px dimension and 3 items, 3 × 40
        /// = 120 and 120 + 20 = 140 px. With 0 items the list is still 20 px tall.
        /// </summary>
        protected void SetSalesVolumeListViewHeight(ListView salesVolumeListView, int listItemsCount)
        {
            // Throws if the list has no layout params yet, which means it has not been attached to
            // a parent layout.
            ViewGroup.LayoutParams listLayoutParams = salesVolumeListView.LayoutParameters;
            float DielementListHeaderHight = DimensionHelper.FromDimensionId(Resource.Dimension.DielementListHeaderHight);

            int listHeight = (int)((float)listItemsCount * DielementListHeaderHight);

            listLayoutParams.Height = (listHeight) + (int)(DielementListHeaderHight / 2);
            // Assigning LayoutParameters back makes Android request a new layout. Changing only
            // the Height field on the existing object would not.
            salesVolumeListView.LayoutParameters = listLayoutParams;
        }

        protected override void InitView(View view)
        {

            _productCodeList = view.FindViewById<CustomMvxListView>(Resource.Id.lv_product_code);
            _productCategoryList = view.FindViewById<CustomMvxListView>(Resource.Id.lv_product_category);
            _customerCodeSalesVolumeList = view.FindViewById<CustomMvxListView>(Resource.Id.lv_customer_code_sales_volume);
            CustomerCodeSalesVolumeLayout = view.FindViewById<LinearLayout>(Resource.Id.lin_lay_customer_code);
            // Cast rather than the generic lookup; the cast throws if the view with this id is not
            // a LineChart.
            _lineChart = (LineChart)view.FindViewById(Resource.Id.LineChart);
        }

        protected override void CreateBinding()
        {
            var set = this.CreateBindingSet<SalesVolumeBaseView, SalesVolumeBaseViewModel>();

            // The three counts are bound to this view's properties so that their setters can
            // resize the lists.
            set.Bind(this).For(v => v.ProductCodeListCount).To(vm => vm.ProductCodeListCount);
            set.Bind(this).For(v => v.ProductCategoryListCount).To(vm => vm.ProductCategoryListCount);
            set.Bind(this).For(v => v.CustomerCodeListCount).To(vm => vm.CustomerCodeListCount);
            set.Bind(_lineChart).For(v => v.ChartData).To(vm => vm.ChartData);
            
            set.Apply();
        }

        /// <summary>
        /// Only the three list views are disposed and cleared here; the chart and the customer-code
        /// layout are not.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_productCodeList != null)
                {
                    _productCodeList.Dispose();
                    _productCodeList = null;
                }
                if (_productCategoryList != null)
                {
                    _productCategoryList.Dispose();
                    _productCategoryList = null;
                }
                if (_customerCodeSalesVolumeList != null)
                {
                    _customerCodeSalesVolumeList.Dispose();
                    _customerCodeSalesVolumeList = null;
                }
            }

            base.Dispose(disposing);
        }
    }

}
