/*
 * Lets the user pick up to three images from the device as attachments for a new question. Each
 * picked image is size-checked, decoded into a bitmap, compressed to JPEG into a MemoryStream in
 * the two-way-bound AttachmentStreamsValue array and shown in the next preview slot.
 * AttachAmountValue is both the number of filled slots and the index of the next free one, so
 * slots stay filled from 0 upward. RearrangeImage shifts later slots left when one is removed,
 * keeping the bitmap, stream and image-view arrays index-aligned.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Helpers;
using EvbeNex.Droid.Views.Base;
using I18NPortable;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using System;
using System.IO;
using System.Windows.Input;
using EvbeNex.Core.ViewModels.Support;

namespace EvbeNex.Droid.Views.Support
{
    public class QuestionNewView : ChildDetailView
    {
        /// <summary>
        /// Request code passed to StartActivityForResult and checked again in OnActivityResult to
        /// recognise the picker's answer.
        /// </summary>
        public const int FileSelectCode = 69;

        private LinearLayout _bottombar;
        private LinearLayout _attachLayout;
        private AlphaTextView _addAttach;
        private AlphaTextView _sendTextView;
        private ImageView[] _lstAttachs;
        private ImageView[] _lstRemoveAttachs;
        private CustomTextView _noAttachTextView;

        private Bitmap[] _lstBitmaps;
        private MemoryStream[] _attachmentStreams;

        protected override int LayoutId => Resource.Layout.QuestionNewView;
        /// <summary>
        /// Only replacing the whole array raises AttachmentStreamsValueChanged, and writing single
        /// elements, as the code below does, raises nothing. The array is never created here, so
        /// the view model must supply one with room for three entries before an image is added.
        /// </summary>
        public MemoryStream[] AttachmentStreamsValue
        {
            get => _attachmentStreams;
            set
            {
                _attachmentStreams = value;
                AttachmentStreamsValueChanged?.Invoke(this, null);
            }
        }

        public event EventHandler AttachmentStreamsValueChanged;

        private int _attachAmount;
        /// <summary>
        /// A nonzero count shows the preview row and the remove button of slot count-1, the last
        /// filled one, so going from 1 to 2 reveals button 1. Zero hides the row and shows the
        /// empty text. Remove buttons are hidden again only by DestroyImage. The setter needs the
        /// views from InitView.
        /// </summary>
        private int AttachAmountValue
        {
            get { return _attachAmount; }
            set
            {
                _attachAmount = value;
                if (value != 0)
                {
                    _noAttachTextView.Visibility = ViewStates.Gone;
                    _attachLayout.Visibility = ViewStates.Visible;
                    _lstRemoveAttachs[AttachAmountValue - 1].Visibility = ViewStates.Visible;
                }
                else
                {
                    _noAttachTextView.Visibility = ViewStates.Visible;
                    _attachLayout.Visibility = ViewStates.Gone;
                }
            }
        }

        public ICommand AttachWrongFormatOrSizeErrorCommand { get; set; }

        protected override void InitView(View view)
        {
            _bottombar = (LinearLayout)view.FindViewById(Resource.Id.bottombar);
            _bottombar.BringToFront();

            _addAttach = (AlphaTextView)view.FindViewById(Resource.Id.addAttach);
            _addAttach.Click += AddAttachOnClick;

            _sendTextView = (AlphaTextView)view.FindViewById(Resource.Id.sendText);

            _noAttachTextView = (CustomTextView)view.FindViewById(Resource.Id.noAttachText);
            _attachLayout = (LinearLayout)view.FindViewById(Resource.Id.attachLayout);
            _lstAttachs = new[]
            {
                (ImageView)view.FindViewById(Resource.Id.attached1),
                (ImageView)view.FindViewById(Resource.Id.attached2),
                (ImageView)view.FindViewById(Resource.Id.attached3),
            };
            _lstRemoveAttachs = new[]
            {
                (ImageView)view.FindViewById(Resource.Id.remove_image1),
                (ImageView)view.FindViewById(Resource.Id.remove_image2),
                (ImageView)view.FindViewById(Resource.Id.remove_image3),
            };
            _lstRemoveAttachs[0].Click += Remove1OnClick;
            _lstRemoveAttachs[1].Click += Remove2OnClick;
            _lstRemoveAttachs[2].Click += Remove3OnClick;

            // Three slots, matching the image and remove-button arrays and the limit in
            // AddAttachOnClick.
            _lstBitmaps = new Bitmap[3];
        }

        /// <summary>
        /// Closes the gap at index by moving each later filled slot one step left and clearing the
        /// first slot that ends up empty. With three filled and index 0, slots 1 and 2 move to 0
        /// and 1, and slot 2 is cleared. With two filled and index 0, slot 1 moves to 0, the loop
        /// finds slot 2 empty, clears slot 1 and returns. With index 2 the loop does not run and
        /// slot 2 is cleared.
        /// </summary>
        private void RearrangeImage(int index)
        {
            // Decremented first, so the setter keeps the new last slot's remove button visible or
            // switches to the empty state at zero.
            AttachAmountValue--;
            var amount = _lstBitmaps.Length;
            for (var i = index; i < amount - 1; i++)
            {
                if (_lstBitmaps[i + 1] != null)
                {
                    AttachmentStreamsValue[i] = AttachmentStreamsValue[i + 1];
                    _lstBitmaps[i] = _lstBitmaps[i + 1];
                    _lstAttachs[i].SetImageBitmap(null);
                    _lstAttachs[i].SetImageBitmap(_lstBitmaps[i]);
                }
                else
                {
                    DestroyImage(i);
                    return;
                }
            }
            DestroyImage(amount - 1);
        }

        /// <summary>
        /// Empties one slot in every array. Invisible keeps the button's space in the layout,
        /// unlike Gone.
        /// </summary>
        private void DestroyImage(int index)
        {
            AttachmentStreamsValue[index] = null;
            _lstBitmaps[index] = null;
            _lstAttachs[index].SetImageBitmap(null);
            _lstRemoveAttachs[index].Visibility = ViewStates.Invisible;
        }

        /// <summary>
        /// Asks for any activity that returns an image item. When none is installed, a localized
        /// toast is shown instead.
        /// </summary>
        private void OpenFileExplorer(object sender, EventArgs e)
        {
            var intent = new Intent(Intent.ActionGetContent);
            intent.SetType("image/*");
            try
            {
                StartActivityForResult(Intent.CreateChooser(intent, "Select attachment"), FileSelectCode);
            }
            catch (ActivityNotFoundException)
            {
                Toast.MakeText(Application.Context, I18N.Current["InstallFileManager"], ToastLength.Long).Show();
            }
        }

        /// <summary>
        /// Streams are bound both ways so attachments built here reach the view model, while the
        /// error command comes only from the view model.
        /// </summary>
        protected override void CreateBinding()
        {
            var set = this.CreateBindingSet<QuestionNewView, QuestionNewViewModel>();
            set.Bind(this)
                .For(v => v.AttachmentStreamsValue)
                .To(vm => vm.AttachmentStreamsValue)
                .TwoWay();
            set.Bind(this)
                .For(v => v.AttachWrongFormatOrSizeErrorCommand)
                .To(vm => vm.AttachWrongFormatOrSizeErrorCommand);
            set.Apply();
        }

        public override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Any other request code or a cancelled pick is ignored.
            if (requestCode == FileSelectCode && resultCode == Result.Ok)
            {
                Android.Net.Uri uri = data.Data;
                Android.OS.ParcelFileDescriptor parcelFileDescriptor = FileHelper.GetFileDescription(uri);
                // A null descriptor skips the size check, and the image is decoded anyway. An
                // oversized file adds nothing and runs the error command.
                if (parcelFileDescriptor != null && parcelFileDescriptor.StatSize > AppConstants.MaxImageSizeBytes)
                {
                    AttachWrongFormatOrSizeErrorCommand?.Execute(null);
                }
                else
                {
                    _lstBitmaps[AttachAmountValue] = ImageHelper.DecodeSampledBitmapFromFile(uri, 1024, 1024);
                    // A failed decode leaves the count unchanged, so the slot stays free for the
                    // next pick.
                    if (_lstBitmaps[AttachAmountValue] != null)
                    {
                        AttachmentStreamsValue[AttachAmountValue] = null;

                        AttachmentStreamsValue[AttachAmountValue] = new MemoryStream();
                        _lstBitmaps[AttachAmountValue].Compress(Bitmap.CompressFormat.Jpeg, 95, AttachmentStreamsValue[AttachAmountValue]);

                        _lstAttachs[AttachAmountValue].SetImageBitmap(_lstBitmaps[AttachAmountValue]);
                        // Incremented last, after the slot is filled, so the setter reveals this
                        // slot's remove button.
                        AttachAmountValue++;
                    }
                }
            }
        }

        private void AddAttachOnClick(object sender, EventArgs eventArgs)
        {
            // At most three attachments, so with all slots full the tap does nothing.
            if (AttachAmountValue < 3)
            {
                OpenFileExplorer(sender, eventArgs);
            }
        }

        /// <summary>
        /// Each remove button removes the slot with its own index.
        /// </summary>
        private void Remove3OnClick(object sender, EventArgs eventArgs)
        {
            RearrangeImage(2);
        }

        private void Remove2OnClick(object sender, EventArgs eventArgs)
        {
            RearrangeImage(1);
        }

        private void Remove1OnClick(object sender, EventArgs eventArgs)
        {
            RearrangeImage(0);
        }

        /// <summary>
        /// Detaches the add button's click handler, releases the looked-up views and arrays, and
        /// nulls each field so a repeated call skips it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_bottombar != null)
            {
                _bottombar.Dispose();
                _bottombar = null;
            }

            if (_addAttach != null)
            {
                _addAttach.Click -= AddAttachOnClick;
                _addAttach.Dispose();
                _addAttach = null;
            }

            if (_lstAttachs != null)
            {
                _lstAttachs.DisposeIfDisposable();
                _lstAttachs = null;
            }

            if (_lstRemoveAttachs != null)
            {
                _lstRemoveAttachs.DisposeIfDisposable();
                _lstRemoveAttachs = null;
            }

            if (_lstBitmaps != null)
            {
                _lstBitmaps.DisposeIfDisposable();
                _lstBitmaps = null;
            }

            if (_attachLayout != null)
            {
                _attachLayout.Dispose();
                _attachLayout = null;
            }

            if (_sendTextView != null)
            {
                _sendTextView.Dispose();
                _sendTextView = null;
            }

            if (_noAttachTextView != null)
            {
                _noAttachTextView.Dispose();
                _noAttachTextView = null;
            }

            base.Dispose(disposing);
            System.GC.Collect();
            base.Dispose(disposing);
        }
    }
}
