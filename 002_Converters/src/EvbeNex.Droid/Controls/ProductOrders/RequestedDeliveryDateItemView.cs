/*
 * Displays one requested delivery date in a list row, binding its date text, quantity and weight
 * inputs and remove command to a RequestedDeliveryDateItemViewModel. The constructor finds the
 * child views in the inflated content, hooks up the remove icon, then creates the bindings. A
 * remove click runs the bound command and then raises RemoveClicked.
 */
using System;
using System.Windows.Input;
using Android.Content;
using Android.Views;
using EvbeNex.Core.ViewModels.Items;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace EvbeNex.Droid.Controls.ProductOrders
{
    public class RequestedDeliveryDateItemView : MvxListItemView
    {
        private CustomTextView _reqDeliveryDateTextView;
        private NumberInputView _quantityInputView;
        private AlphaImageView _removeIcon;

        private bool _viewInitialized = false;
        private string _requestedDeliveryDate;

        public ICommand ItemRemovedCommand { get; set; }

        public event EventHandler RemoveClicked;

        public string RequestedDeliveryDate
        {
            get => _requestedDeliveryDate;
            set
            {
                _requestedDeliveryDate = value;

                if (_viewInitialized)
                {
                    _reqDeliveryDateTextView.Text = value;
                }
            }
        }

        public RequestedDeliveryDateItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId) :
            base(context, layoutInflaterHolder, dataContext, parent, templateId)
        {
            _reqDeliveryDateTextView = this.Content.FindViewById<CustomTextView>(Resource.Id.textview_requesteddeliverydateitem_reqdeliverydate);
            _quantityInputView = this.Content.FindViewById<NumberInputView>(Resource.Id.requesteddeliverydateitem_weight);
            _removeIcon = this.Content.FindViewById<AlphaImageView>(Resource.Id.imageview_productorderitem_remove);
            _removeIcon.Click += OnRemoveClicked;

            // Set before CreateBinding so that the value the binding pushes into
            // RequestedDeliveryDate on Apply reaches the text view rather than only being cached.
            _viewInitialized = true;
            CreateBinding();
        }

        /// <summary>
        /// The command is copied to a local before the null check. It executes before the event
        /// fires, so the view model handles the removal before any RemoveClicked listener reacts.
        /// </summary>
        void OnRemoveClicked(object sender, EventArgs e)
        {
            var command = ItemRemovedCommand;
            command?.Execute(null);

            RemoveClicked?.Invoke(this, e);
        }

        /// <summary>
        /// The date passes through a converter on its way to the view. Quantity and weight go to
        /// the input's NumberValue and SumValue, and RemoveCommand lands in ItemRemovedCommand for
        /// OnRemoveClicked to run.
        /// </summary>
        private void CreateBinding()
        {
            MvxFluentBindingDescriptionSet<RequestedDeliveryDateItemView, RequestedDeliveryDateItemViewModel> set = this.CreateBindingSet<RequestedDeliveryDateItemView, RequestedDeliveryDateItemViewModel>();

            set.Bind(this).For(v => v.RequestedDeliveryDate)
                .To(vm => vm.RequestedDeliveryDate).WithConversion<Converters.DateTimeToDateAndMonthStringValueConverter>();

            set.Bind(_quantityInputView).For(v => v.NumberValue)
                .To(vm => vm.Quantity);

            set.Bind(_quantityInputView).For(v => v.SumValue)
                .To(vm => vm.Weight);

            set.Bind(this).For(v => v.ItemRemovedCommand)
                .To(vm => vm.RemoveCommand);

            set.Apply();
        }


        /// <summary>
        /// Only the remove icon is unhooked and disposed here; a repeated call finds it null and
        /// skips it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing)
            {
                if (_removeIcon != null)
                {
                    _removeIcon.Click -= OnRemoveClicked;
                    _removeIcon.Dispose();
                    _removeIcon = null;
                }
            }

            base.Dispose(disposing);
        }
    }
}
