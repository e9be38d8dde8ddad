/*
 * Represents one attached file as a row that can open the file and, through a callback, ask the
 * owner to delete it. Opening only works when IsOpenLink is set: it builds a full URL from a fixed
 * base address plus Path and hands it to the master view model, which takes care of showing it.
 * Deletion is reported by file name, not by path.
 */
using System;
using System.Windows.Input;
using EvbeNex.Core.Customs;
using EvbeNex.Core.ViewModels.Base;

namespace EvbeNex.Core.ViewModels.Items
{
    public class AttachFileItemViewModel : BaseItemViewModel
    {
        private Action<string> _deleteItemclicked;
        private ICommand _openFileCommand;
        private ICommand _deleteFileCommand;
        private string _fileName;
        private string _path;
        private bool _isShownCloseIcon;
        private bool _isOpenLink;
        /// <summary>
        /// Both commands use MvxLockedButtonCommand rather than a plain MvxCommand.
        /// </summary>
        public ICommand OpenFileCommand => _openFileCommand ?? (_openFileCommand = new MvxLockedButtonCommand(OnOpenFileCommand));
        public ICommand DeleteFileCommand => _deleteFileCommand ?? (_deleteFileCommand = new MvxLockedButtonCommand(OnDeleteFileCommand));
        public string FileName
        {
            get => _fileName;
            set => SetProperty(ref _fileName, value);
        }
        public string Path
        {
            get => _path;
            set => SetProperty(ref _path, value);
        }
        public string Content { get; set; }

        public bool IsShownCloseIcon
        {
            get => _isShownCloseIcon;
            set => SetProperty(ref _isShownCloseIcon, value);
        }

        public bool IsOpenLink
        {
            get => _isOpenLink;
            set => SetProperty(ref _isOpenLink, value);
        }

        #region Overriden Methods
        protected override void OnItemClick() { }
        #endregion

        /// <summary>
        /// The optional closeclicked callback receives FileName on delete; when it is left null,
        /// the delete command does nothing.
        /// </summary>
        public AttachFileItemViewModel(string fileName, string content, string path, bool isShownCloseIcon, bool isOpenLink, Action<string> closeclicked = null)
        {
            _deleteItemclicked = closeclicked;
            FileName = fileName;
            Content = content;
            IsShownCloseIcon = isShownCloseIcon;
            Path = path;
            IsOpenLink = isOpenLink;
        }

        private void OnOpenFileCommand()
        {
            // When IsOpenLink is false, tapping open has no effect.
            if (IsOpenLink)
            {
                MasterViewModel.Instance.CurrentFileUrl = "https://cms.portal.example/" + Path;
            }
        }

        private void OnDeleteFileCommand()
        {
            // The owner gets only the name, so it has to match the file by FileName.
            _deleteItemclicked?.Invoke(FileName);
        }
    }
}
