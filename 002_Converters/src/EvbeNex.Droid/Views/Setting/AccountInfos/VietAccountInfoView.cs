/*
 * Account info screen using the VietAccountInfoView layout, with the base class's empty binding
 * set.
 */
using Android.Views;

namespace EvbeNex.Droid.Views.Setting.AccountInfos
{
    public class VietAccountInfoView : BaseAccountInfoView
    {
        protected override int LayoutId => Resource.Layout.VietAccountInfoView;

        protected override void InitView(View view)
        {
        }
    }
}
