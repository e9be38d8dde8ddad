/*
 * Popups built on this are shown in the hosting screen's full-width popup layout.
 */
using EvbeNex.Core.Enums;

namespace EvbeNex.Droid.Views.Base
{
    public abstract class BaseFullWidthPopupView : BasePopupFragmentView
    {
        public override PopupLayoutType PopupLayoutType => PopupLayoutType.FullWidth;
    }
}
