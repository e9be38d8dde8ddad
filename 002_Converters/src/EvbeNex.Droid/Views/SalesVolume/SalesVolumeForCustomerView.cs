/*
 * A customer sales volume screen built on SalesVolumeBaseView. After the base class's bindings are
 * set up, it binds the view model's CustomerCode to a property whose setter shows or hides the
 * inherited CustomerCodeSalesVolumeLayout.
 */
using System.Linq.Expressions;

using MvvmCross.Binding.BindingContext;

using EvbeNex.Core.ViewModels.SalesVolumes;

namespace EvbeNex.Droid.Views.SalesVolume
{
		public class SalesVolumeForCustomerView : SalesVolumeBaseView
		{
				#region Props
				protected override int LayoutId => Resource.Layout.SalesForCustomerView_V3;

        private string _customerCode;
        public string CustomerCode
        {
            get { return _customerCode; }
            set
            {
                _customerCode = value;
                // The layout is visible only when the code is null or empty. For example, "" shows
                // it and any non-empty code hides it. The inherited layout must already be looked
                // up before the first value arrives.
                CustomerCodeSalesVolumeLayout.Visibility = string.IsNullOrEmpty(value) ? Android.Views.ViewStates.Visible : Android.Views.ViewStates.Gone;
            }
        }
				#endregion

        #region Constructor

        public SalesVolumeForCustomerView() {}
        #endregion

        #region Override methods

        protected override void CreateBinding()
				{
            // Runs the base class's bindings first, and then this view adds its own binding for
            // CustomerCode.
            base.CreateBinding();
					var set = this.CreateBindingSet<SalesVolumeForCustomerView, SalesVolumeForCustomerViewModel>();

					set.Bind(this)
             .For(v => v.CustomerCode)
             .To(vm => vm.CustomerCode);

            set.Apply();
        }
        #endregion
		}
}
