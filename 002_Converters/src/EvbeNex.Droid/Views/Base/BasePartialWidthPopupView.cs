/*
 * Popups built on this are shown in the hosting screen's partial-width popup layout.
 */
using EvbeNex.Core.Enums;

namespace EvbeNex.Droid.Views.Base
{
    public abstract class BasePartialWidthPopupView : BasePopupFragmentView
    {
        public override PopupLayoutType PopupLayoutType => PopupLayoutType.PartialWidth;
    }
}
