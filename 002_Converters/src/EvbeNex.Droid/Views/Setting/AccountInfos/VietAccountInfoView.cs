using Android.Views;

namespace EvbeNex.Droid.Views.Setting.AccountInfos
{
    public class VietAccountInfoView : BaseAccountInfoView
    {
        protected override int LayoutId => 2131427571;

        protected override void InitView(View view)
        {
        }
    }
}
