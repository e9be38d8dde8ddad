/*
 * Abstract activity base that adds shared overlays on top of each screen's own layout: a toast, a
 * full-screen loading indicator, and partial-width and full-width popup containers. InitView
 * inflates the utility layout into the screen's root view group and caches the overlay views.
 * InitAnimation loads the fade animations, and CreateBinding wires properties from
 * UtilityViewModel to setters that drive those overlays. The toast and indicator setters use the
 * cached views and animations, so InitView and InitAnimation must have run before any bound value
 * arrives.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Android.Support.V4.View;
using Android.Views;
using Android.Views.Animations;
using EvbeNex.Core;
using EvbeNex.Core.Enums;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Helpers;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Base
{
    public abstract class UtilityView : BaseActivityView
    {
        private string _toastText;
        private View _partialWidthPopupLayout;
        private View _fullWidthPopupLayout;
        private View _toast;
        private Animation _fadeInAnimation;
        private Animation _fadeOutAnimation;
        private View _indicator;
        private CustomTextView _toastLabel;
        /// <summary>
        /// Belongs to the toast currently shown; a newer toast cancels it so the older toast's
        /// pending fade-out is skipped.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private bool _indicatorStatus;
        private bool _isIndicatorShown;

        public ICommand BackCommand { get; set; }

        /// <summary>
        /// Acts as a one-shot trigger from the view model: reading always gives false, and only
        /// setting true has an effect.
        /// </summary>
        public bool ShouldMoveToBackground
        {
            get
            {
                return false;
            }

            set
            {
                if (value)
                {
                    MoveTaskToBack(true);
                }
            }
        }

        /// <summary>
        /// Works the same way as ShouldMoveToBackground, hiding the keyboard each time true is set.
        /// </summary>
        public bool ShouldHideKeyboard
        {
            get
            {
                return false;
            }

            set
            {
                if (value)
                {
                    HideKeyboard();
                }
            }
        }

        /// <summary>
        /// Setting null stores the value but leaves a visible toast alone; any other value,
        /// including a repeat of the same text, shows the toast again.
        /// </summary>
        public string ToastText
        {
            get
            {
                return _toastText;
            }

            set
            {
                _toastText = value;
                if (value != null)
                {
                    ShowToast();
                }
            }
        }

        /// <summary>
        /// async void lets the setter start the toast without awaiting; the delay's exception is
        /// caught inside, so nothing escapes.
        /// </summary>
        private async void ShowToast()
        {
            _toast.ClearAnimation();
            _toast.Visibility = ViewStates.Invisible;
            // Cancelling the previous source ends its pending delay early.
            if (_cancellationTokenSource != null && !_cancellationTokenSource.IsCancellationRequested)
            {
                _cancellationTokenSource.Cancel();
            }

            var cancellationTokenSource = new CancellationTokenSource();
            _cancellationTokenSource = cancellationTokenSource;
            ViewCompat.SetTranslationZ(_toast, DimensionHelper.ToastTextZIndex);
            _toast.Visibility = ViewStates.Visible;
            _toast.StartAnimation(_fadeInAnimation);
            try
            {
                // Example: toast A is shown, and B arrives 1 s later. A's delay is cancelled and A
                // skips its fade-out, while B fades out only after its own full TimeToastShow.
                await Task.Delay(ConstVariables.TimeToastShow, cancellationTokenSource.Token);
            }
            catch
            {
            }

            // The check uses the local source captured for this call, so a superseded call never
            // fades out the newer toast.
            if (!cancellationTokenSource.IsCancellationRequested)
            {
                _toast.StartAnimation(_fadeOutAnimation);
            }
        }

        private void ShowIndicator()
        {
            _indicator.Visibility = ViewStates.Visible;
        }

        private void HideIndicator()
        {
            ViewCompat.SetTranslationZ(_indicator, DimensionHelper.LoadingIndicatorZIndex);
            _indicator.Visibility = ViewStates.Gone;
        }

        /// <summary>
        /// IndicatorStatus and IsIndicatorShown drive the same indicator view, so whichever is set
        /// last decides its visibility.
        /// </summary>
        public bool IndicatorStatus
        {
            get { return _indicatorStatus; }
            set
            {
                _indicatorStatus = value;
                if (value)
                {
                    ShowIndicator();
                }
                else
                {
                    HideIndicator();
                }
            }
        }

        /// <summary>
        /// Unlike IndicatorStatus, showing the indicator through this property also hides the
        /// keyboard.
        /// </summary>
        public bool IsIndicatorShown
        {
            get { return _isIndicatorShown; }
            set
            {
                _isIndicatorShown = value;
                if (value)
                {
                    HideKeyboard();
                    ShowIndicator();
                }
                else
                {
                    HideIndicator();
                }
            }
        }

        protected override void InitView()
        {
            // The first child of the content frame is the screen's own root, so the overlays are
            // inflated inside it and layered above its other children.
            var parentView = FindViewById<ViewGroup>(Android.Resource.Id.Content).GetChildAt(0) as ViewGroup;
            this.BindingInflate(Resource.Layout.activity_utility, parentView);
            _partialWidthPopupLayout = FindViewById(Resource.Id.rlOverlayPartialPopup);
            _fullWidthPopupLayout = FindViewById(Resource.Id.rlOverlayFullPopup);
            _toast = FindViewById(Resource.Id.toast);
            _indicator = FindViewById(Resource.Id.rlFullScreenIndicator);
            _toastLabel = FindViewById<CustomTextView>(Resource.Id.tvToastText);
        }

        protected override void InitAnimation()
        {
            base.InitAnimation();
            _fadeInAnimation = AnimationUtils.LoadAnimation(this, Resource.Animation.fade_in);
            _fadeOutAnimation = AnimationUtils.LoadAnimation(this, Resource.Animation.fade_out);
        }

        protected override void CreateBinding()
        {
            var set = this.CreateBindingSet<UtilityView, Core.ViewModels.Base.UtilityViewModel>();
            set.Bind(this).For(x => x.IsIndicatorShown).To(vm => vm.IsIndicatorShown);
            set.Bind(this).For(x => x.IndicatorStatus).To(vm => vm.IndicatorStatus);
            set.Bind(this).For(x => x.BackCommand).To(vm => vm.BackCommand);
            set.Bind(this).For(x => x.ShouldMoveToBackground).To(vm => vm.ShouldMoveToBackground);
            set.Bind(this).For(x => x.ShouldHideKeyboard).To(vm => vm.ShouldHideKeyboard);
            set.Bind(this).For(v => v.ToastText).To(vm => vm.ToastText);
            set.Apply();
        }

        public override void OnBackPressed()
        {
            // Back handling is delegated entirely to the view model; base is not called, so with
            // no BackCommand bound, pressing back does nothing.
            BackCommand?.Execute(default);
        }

        /// <summary>
        /// The Z translation is set before the popup is made visible, so it draws above sibling
        /// views; isShown set to false removes it from layout.
        /// </summary>
        public void ShowPopupLayout(PopupLayoutType popupLayoutType, bool isShown = true)
        {
            var popupLayout = GetPopupLayoutByType(popupLayoutType);
            var zIndex = GetZIndexByPopupLayoutType(popupLayoutType);
            ViewCompat.SetTranslationZ(popupLayout, zIndex);
            popupLayout.Visibility = isShown ? ViewStates.Visible : ViewStates.Gone;
        }

        /// <summary>
        /// Gives the resource id of the container inside the chosen overlay; unknown types fall
        /// back to the partial-width container, as the other lookups do.
        /// </summary>
        public int GetPopupContainerIdByType(PopupLayoutType popupLayoutType)
        {
            switch (popupLayoutType)
            {
                case PopupLayoutType.PartialWidth: return Resource.Id.rlPartialPopupContainer;
                case PopupLayoutType.FullWidth: return Resource.Id.rlFullPopupContainer;
                default: return Resource.Id.rlPartialPopupContainer;
            }
        }

        private View GetPopupLayoutByType(PopupLayoutType popupLayoutType)
        {
            switch (popupLayoutType)
            {
                case PopupLayoutType.PartialWidth: return _partialWidthPopupLayout;
                case PopupLayoutType.FullWidth: return _fullWidthPopupLayout;
                default: return _partialWidthPopupLayout;
            }
        }

        private int GetZIndexByPopupLayoutType(PopupLayoutType popupLayoutType)
        {
            switch (popupLayoutType)
            {
                case PopupLayoutType.PartialWidth: return DimensionHelper.PartialWidthPopupZIndex;
                case PopupLayoutType.FullWidth: return DimensionHelper.FullWidthPopupZIndex;
                default: return DimensionHelper.PartialWidthPopupZIndex;
            }
        }
    }
}
