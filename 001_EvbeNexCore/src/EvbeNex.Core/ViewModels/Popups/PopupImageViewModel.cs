/*
 * Shows up to three full-screen images for one FullImageParameter, along with a title, a
 * description and a starting scroll position. Prepare stores the parameter and copies its fields.
 * InitImagePaths then reads ImagePath1 to ImagePath3, which turn the first three attachments into
 * addresses through CheckPath. From how many of these are non-empty, it sets ImagesQuantity, the
 * per-image shown flags and PopupImagePath1 to PopupImagePath3 for binding. The cancel handler and
 * the back message both make the shared MasterViewModel title bar visible again before the base
 * handling runs.
 */
using System;
using System.Windows.Input;
using EvbeNex.Core.Models;
using EvbeNex.Core.ViewModels.Base;
using MvvmCross.Commands;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupImageViewModel : ChildDetailViewModel<FullImageParameter>
    {
        /// <summary>
        /// Index of the image the popup opens on, taken from the parameter's Position.
        /// </summary>
        private int _currentScrollingPosition;

        private string _fullscreenImageTitle;
        private string _fullscreenImageDescription;

        private string _popupImagePath1;
        private string _popupImagePath2;
        private string _popupImagePath3;

        private ICommand _finishedDownloadPopupImageCommand;
        private string[] _imagePaths;

        private int _imagesQuantity;

        private bool _isImage1Shown;
        private bool _isImage2Shown;
        private bool _isImage3Shown;

        private bool _isFromTutorial;

        /// <summary>
        /// Set in Prepare. Every ImagePath getter dereferences it, so those getters must not be
        /// read before Prepare has run.
        /// </summary>
        private FullImageParameter _fullImageParameter;

        public int CurrentScrollingPosition
        {
            get => _currentScrollingPosition;
            set => SetProperty(ref _currentScrollingPosition, value);
        }
        public string FullscreenImageTitle
        {
            get => _fullscreenImageTitle;
            set => SetProperty(ref _fullscreenImageTitle, value);
        }
        public string FullscreenImageDescription
        {
            get => _fullscreenImageDescription;
            set => SetProperty(ref _fullscreenImageDescription, value);
        }

        public string PopupImagePath1
        {
            get { return _popupImagePath1; }
            set
            {
                _popupImagePath1 = value;
                RaisePropertyChanged(() => PopupImagePath1);
            }
        }

        public string PopupImagePath2
        {
            get { return _popupImagePath2; }
            set
            {
                _popupImagePath2 = value;
                RaisePropertyChanged(() => PopupImagePath2);
            }
        }

        public string PopupImagePath3
        {
            get { return _popupImagePath3; }
            set
            {
                _popupImagePath3 = value;
                RaisePropertyChanged(() => PopupImagePath3);
            }
        }

        /// <summary>
        /// The command is built on first access and then reused; running it shows the localized
        /// save-success message.
        /// </summary>
        public ICommand FinishedDownloadPopupImageCommand => _finishedDownloadPopupImageCommand
                                                             ?? (_finishedDownloadPopupImageCommand =
                                                                 new MvxCommand(OnFinishedDownloadPopupImage));

        /// <summary>
        /// Returns "" when Attachments is null, null when there is no first entry, and otherwise
        /// the first attachment's path passed through CheckPath. ImagePath2 and ImagePath3 follow
        /// the same rule for indexes 1 and 2.
        /// </summary>
        public string ImagePath1
        {
            get
            {
                if (_fullImageParameter.Attachments != null)
                {
                    if (_fullImageParameter.Attachments.Count <= 0)
                        return null;

                    return CheckPath(_fullImageParameter.Attachments[0].Path);
                }
                else return "";
            }
        }

        public string ImagePath2
        {
            get
            {
                if (_fullImageParameter.Attachments != null)
                {
                    if (_fullImageParameter.Attachments.Count <= 1)
                        return null;

                    return CheckPath(_fullImageParameter.Attachments[1].Path);
                }
                else return "";
            }
        }
        public string ImagePath3
        {
            get
            {
                if (_fullImageParameter.Attachments != null)
                {
                    if (_fullImageParameter.Attachments.Count <= 2)
                        return null;

                    return CheckPath(_fullImageParameter.Attachments[2].Path);
                }
                else return "";
            }
        }
        /// <summary>
        /// Tutorial images keep their path as given, and any other path is appended to a fixed
        /// remote base address. The result therefore depends on IsFromTutorial having been set
        /// first.
        /// </summary>
        private string CheckPath(string path)
        {
            if (IsFromTutorial)
            {
                return path;
            }
            else return  "https://cms.example/" + path;
        }

        public string[] ImagePaths
        {
            get { return _imagePaths; }
            set
            {
                _imagePaths = value;
                RaisePropertyChanged(() => ImagePaths);
            }
        }

        public int ImagesQuantity
        {
            get { return _imagesQuantity; }
            set
            {
                _imagesQuantity = value;
                RaisePropertyChanged(() => ImagesQuantity);
            }
        }

        public bool IsImage1Shown
        {
            get { return _isImage1Shown; }
            set
            {
                _isImage1Shown = value;
                RaisePropertyChanged(() => IsImage1Shown);
            }
        }

        public bool IsImage2Shown
        {
            get { return _isImage2Shown; }
            set
            {
                _isImage2Shown = value;
                RaisePropertyChanged(() => IsImage2Shown);
            }
        }

        public bool IsImage3Shown
        {
            get { return _isImage3Shown; }
            set
            {
                _isImage3Shown = value;
                RaisePropertyChanged(() => IsImage3Shown);
            }
        }

        /// <summary>
        /// The setter raises no change notification; the value only steers CheckPath.
        /// </summary>
        public bool IsFromTutorial
        {
            get { return _isFromTutorial; }
            set
            {
                _isFromTutorial = value;
            }
        }
        /// <summary>
        /// Order matters here: _fullImageParameter and IsFromTutorial must both be set before
        /// InitImagePaths, because the path getters read both.
        /// </summary>
        public override void Prepare(FullImageParameter parameter)
        {
            _fullImageParameter = parameter;

            CurrentScrollingPosition = parameter.Position;
            FullscreenImageTitle = parameter.Title;
            IsFromTutorial = parameter.IsFromTutorial;
            FullscreenImageDescription = parameter.Description;

            InitImagePaths();
        }

        protected override void UnRegisterEvent()
        {
        }

        /// <summary>
        /// Shows the title bar again before the base cancel handling; OnBackMessage does the same
        /// on the back path.
        /// </summary>
        protected override void OnCancelClickHandler()
        {
            MasterViewModel.Instance.IsTitleBarHidden = false;
            base.OnCancelClickHandler();
        }

        protected internal override void OnBackMessage(Messages.BackMessage targetBackObject)
        {
            MasterViewModel.Instance.IsTitleBarHidden = false;
            base.OnBackMessage(targetBackObject);
        }

        /// <summary>
        /// Checks from the third image downward, so the highest non-empty path sets the count. Null
        /// and empty both count as missing, so either fallback from the getters is treated alike.
        /// Example: with two attachments, ImagePath3 is null, so ImagesQuantity is 2, images 1 and
        /// 2 are flagged as shown, and PopupImagePath3 is left as it was.
        /// </summary>
        private void InitImagePaths()
        {
            ImagePaths = new[] { ImagePath1, ImagePath2, ImagePath3 };

            if (!string.IsNullOrEmpty(ImagePath3))
            {
                ImagesQuantity = 3;
                IsImage2Shown = true;
                IsImage3Shown = true;
                IsImage1Shown = true;
                PopupImagePath1 = ImagePaths[0];
                PopupImagePath2 = ImagePaths[1];
                PopupImagePath3 = ImagePaths[2];
            }
            else if (!string.IsNullOrEmpty(ImagePath2))
            {
                ImagesQuantity = 2;
                IsImage2Shown = true;
                IsImage1Shown = true;
                PopupImagePath1 = ImagePaths[0];
                PopupImagePath2 = ImagePaths[1];
            }
            else if (!string.IsNullOrEmpty(ImagePath1))
            {
                // With a single image, only the count and the first popup path are set; the shown
                // flags keep whatever values they already had.
                ImagesQuantity = 1;
                PopupImagePath1 = ImagePaths[0];
            }
        }

        private void OnFinishedDownloadPopupImage()
        {
            MasterViewModel.Instance.ShowMessage(Strings["SaveImageSuccessfully"]);
        }
    }
}
