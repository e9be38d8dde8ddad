/*
 * Android sales-order screen base: InitView finds a share button, two text controls, an order item
 * table and an e-invoice list, and CreateBinding binds the table and the list height to
 * BaseSalesOrderViewModel. Tapping share turns the text of the qrCode control into a captioned
 * barcode image, stores it in the media store and offers it to other apps. Tapping either text
 * control opens an SMS composer with that same text. OnDetach removes the click handlers that
 * InitView attached. The four concrete subclasses all use the same layout.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Views;
using EvbeNex.Core.ViewModels.Orders.SalesOrders;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Controls.OrderItemLine;
using EvbeNex.Droid.Helpers;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Binding.BindingContext;
using Plugin.CurrentActivity;
using System;

namespace EvbeNex.Droid.Views.Orders.SalesOrders
{
    public abstract class BaseSalesOrderView: ChildDetailView
    {
        AlphaRelativeLayout _shareButton;
        CustomTextView _qrCode;
        CustomTextView _sendSms;
        OrderItemLineTable _salesOrderItemTable;
        private CustomMvxListView _eInvoiceList;
        private int _eInvoiceListCount;
        public int EInvoiceListCount
        {
            get { return _eInvoiceListCount; }
            // Sizes the list to show every invoice without scrolling, and assumes InitView has
            // already found _eInvoiceList.
            set
            {
                _eInvoiceListCount = value;
                var layoutParams = _eInvoiceList.LayoutParameters;
                float height = DimensionHelper.FromDimensionId(Resource.Dimension.einvoice_item_height) + DimensionHelper.FromDimensionId(Resource.Dimension.padding10) * 2;
                // Each row is the item height plus 10-unit padding on both sides: with an item
                // height of 60, a row takes 80, so 3 invoices give 240. The cast drops any
                // fraction.
                layoutParams.Height = (int)(value * height);
                _eInvoiceList.LayoutParameters = layoutParams;
            }
        }

        protected override void InitView(View view)
        {
            _shareButton = view.FindViewById<AlphaRelativeLayout>(Resource.Id.shareIconLayout);
            _shareButton.Click += OnShareButtonClick;

            _qrCode = view.FindViewById<AlphaTextView>(Resource.Id.qrCode);
            // Both the qrCode text and the sendSms text open the same SMS composer.
            _qrCode.Click += OnSendToSmsClick;
            _sendSms = view.FindViewById<AlphaTextView>(Resource.Id.sendSms);
            _sendSms.Click += OnSendToSmsClick;

            _salesOrderItemTable = view.FindViewById<OrderItemLineTable>(Resource.Id.detailsOrderItemTable);
            _eInvoiceList = view.FindViewById<CustomMvxListView>(Resource.Id.eInvoiceList);
        }
        void OnShareButtonClick(object sender, EventArgs e)
        {
            // The barcode is built from the text shown in the qrCode control, and that text is
            // also drawn as a caption below it.
            var barcode = ImageHelper.GenerateBarcodeBitmapFromCode(_qrCode.Text);
            var barcodeWithCaption = ImageHelper.AddTextBelowBitmap(_qrCode.Text, barcode);
            // The image has to be saved to the shared media store so that the receiving app can
            // read it through a content URI.
            var path = MediaStore.Images.Media.InsertImage(Android.App.Application.Context.ContentResolver, barcodeWithCaption, null, null);
            Android.Net.Uri imageUri = Android.Net.Uri.Parse(path);
            var share = new Intent(Intent.ActionSend);
            share.SetType("image/*");
            share.PutExtra(Intent.ExtraStream, imageUri);
            // Started from the current activity that the plugin tracks, not from this fragment.
            CrossCurrentActivity.Current.Activity.StartActivity(share);
        }

        void OnSendToSmsClick(object sender, EventArgs e)
        {
            Intent intent = new Intent(Intent.ActionSendto);
            intent.SetData(Android.Net.Uri.Parse("smsto:")); // This ensures only SMS apps respond
            // The SMS body is prefilled with the same qrCode text that the share button encodes.
            intent.PutExtra("sms_body", _qrCode.Text);
            StartActivity(intent);
        }
        public override void OnDetach()
        {
            base.OnDetach();

            // Unsubscribes the same handlers that InitView attached, so a re-created view does not
            // stack duplicate handlers.
            _shareButton.Click -= OnShareButtonClick;
            _qrCode.Click -= OnSendToSmsClick;
            _sendSms.Click -= OnSendToSmsClick;
        }

        protected override void CreateBinding()
        {
            var set = this.CreateBindingSet<BaseSalesOrderView, BaseSalesOrderViewModel>();

            set.Bind(_salesOrderItemTable)
               .For(v => v.Titles)
               .To(vm => vm.ItemLineTableTitles);

            set.Bind(_salesOrderItemTable)
               .For(v => v.ColumnWidthPercents)
               .To(vm => vm.OrderItemLineColumnWidthPercents);

            set.Bind(_salesOrderItemTable)
               .For(v => v.OrderItemLineItemViewModels)
               .To(vm => vm.OrderItemLineItemViewModels);

            // Binding EInvoiceListCount runs its setter, which resizes the e-invoice list whenever
            // the count changes.
            set.Bind(this)
               .For(v => v.EInvoiceListCount)
               .To(vm => vm.EInvoiceListCount);

            set.Apply();
        }
        protected BaseSalesOrderView() { }
    }

    /// <summary>
    /// The four concrete views differ only in type name, which lets each be matched to its own view
    /// model.
    /// </summary>
    public class CamSalesOrderForSalesStaffView : BaseSalesOrderView
    {

        protected override int LayoutId => Resource.Layout.SalesOrderView;
    }
    public class VietSalesOrderForSalesStaffView : BaseSalesOrderView
    {

        protected override int LayoutId => Resource.Layout.SalesOrderView;
    }
    public class CamSalesOrderForCustomerView : BaseSalesOrderView
    {

        protected override int LayoutId => Resource.Layout.SalesOrderView;
    }
    public class VietSalesOrderForCustomerView : BaseSalesOrderView
    {
        protected override int LayoutId => Resource.Layout.SalesOrderView;
    }
}
