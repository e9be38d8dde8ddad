using EvbeNex.Core.Enums;

namespace EvbeNex.Droid.Views.Base
{
    /// <summary>A popup: shown in the hosting UtilityView's popup layout of its type while it is resumed.</summary>
    public abstract class BasePopupFragmentView : BaseFragmentView
    {
        public abstract PopupLayoutType PopupLayoutType { get; }

        /// <summary>
        /// The layout is shown again on every resume and is not hidden on pause.
        /// </summary>
        public override void OnResume()
        {
            base.OnResume();
            (Activity as UtilityView)?.ShowPopupLayout(PopupLayoutType);
        }

        /// <summary>
        /// Hidden before the base destroys the view. Outside a UtilityView, neither call does
        /// anything.
        /// </summary>
        public override void OnDestroyView()
        {
            (Activity as UtilityView)?.ShowPopupLayout(PopupLayoutType, false);
            base.OnDestroyView();
        }
    }
}
