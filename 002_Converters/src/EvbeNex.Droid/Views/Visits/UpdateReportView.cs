/*
 * Lets the visit report form pick a file or a photo through Android's chooser and hands the picked
 * file to the view model. The view model's IsPressedAttachFile and IsPressedAttachPhoto flags are
 * bound into this view, and a change from false to true opens the chooser with a MIME filter.
 * OnActivityResult clears both flags, checks the picked file, and then runs either AddFileCommand
 * with the file as an AttachmentInfo or AttachWrongFormatOrSizeErrorCommand.
 */
using System;
using System.Windows.Input;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Widget;
using EvbeNex.Core.ViewModels.Visits;
using EvbeNex.Droid.Helpers;
using EvbeNex.Droid.Views.Base;
using EvbeNex.Shared.Models;
using I18NPortable;
using MvvmCross.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Visits
{
    /// <summary>
    /// The visit report form: its attach buttons open a file or a photo picker, and the file picked is added to the report.
    /// </summary>
    public class UpdateReportView : ChildDetailView
    {
        /// <summary>
        /// Request code that ties the chooser's result in OnActivityResult back to this view;
        /// results with any other code are ignored here.
        /// </summary>
        public const int FileSelectCode = 70;

        private bool _isPressedAttachFile;
        private bool _isPressedAttachPhoto;

        protected override int LayoutId => Resource.Layout.UpdateReportView;

        public ICommand AddFileCommand { get; set; }

        public ICommand AttachWrongFormatOrSizeErrorCommand { get; set; }

        public bool IsPressedAttachFile
        {
            get => _isPressedAttachFile;
            set
            {
                // Only a change from false to true opens the chooser, so setting true again while
                // the flag is already true does nothing.
                if (value && !_isPressedAttachFile) OpenFileExplorer("*/*");
                _isPressedAttachFile = value;
            }
        }

        public bool IsPressedAttachPhoto
        {
            get => _isPressedAttachPhoto;
            set
            {
                if (value && !_isPressedAttachPhoto) OpenFileExplorer("image/*");
                _isPressedAttachPhoto = value;
            }
        }

        private void OpenFileExplorer(string type)
        {
            var intent = new Intent(Intent.ActionGetContent);
            intent.SetType(type);
            try
            {
                StartActivityForResult(Intent.CreateChooser(intent, "Select attachment"), FileSelectCode);
            }
            catch (ActivityNotFoundException)
            {
                // With no app able to handle the request, the exception is caught and a long
                // localized toast asks the user to install a file manager.
                Toast.MakeText(Application.Context, I18N.Current["InstallFileManager"], ToastLength.Long).Show();
            }
        }

        protected override void CreateBinding()
        {
            var set = this.CreateBindingSet<UpdateReportView, UpdateReportViewModel>();
            set.Bind(this).For(v => v.IsPressedAttachFile).To(vm => vm.IsPressedAttachFile);
            set.Bind(this).For(v => v.IsPressedAttachPhoto).To(vm => vm.IsPressedAttachPhoto);
            set.Bind(this).For(v => v.AddFileCommand).To(vm => vm.AddFileCommand);
            set.Bind(this).For(v => v.AttachWrongFormatOrSizeErrorCommand).To(vm => vm.AttachWrongFormatOrSizeErrorCommand);
            set.Apply();
        }

        public override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == FileSelectCode)
            {
                // the picker is closed: the next press opens it again
                _isPressedAttachFile = _isPressedAttachPhoto = false;
            }

            // A cancelled pick, or a result for another request code, stops here; for this view's
            // code the flags were already reset above.
            if (requestCode != FileSelectCode || resultCode != Result.Ok)
            {
                return;
            }

            var parcelFileDescriptor = FileHelper.GetFileDescription(data.Data);
            // A file that cannot be opened, or one larger than AppConstants.MaxImageSizeBytes,
            // goes to the error command without being read.
            if (parcelFileDescriptor == null || parcelFileDescriptor.StatSize > AppConstants.MaxImageSizeBytes)
            {
                AttachWrongFormatOrSizeErrorCommand?.Execute(null);
                return;
            }

            // The whole file is read into memory and Base64-encoded into Content; when no command
            // is bound, the null-conditional Execute does nothing.
            AddFileCommand?.Execute(new AttachmentInfo
            {
                FileName = FileHelper.GetFileName(data.Data),
                Content = Convert.ToBase64String(FileHelper.GetByteArray(data.Data)),
                Path = FileHelper.GetImagePath(data.Data)
            });
        }
    }
}
