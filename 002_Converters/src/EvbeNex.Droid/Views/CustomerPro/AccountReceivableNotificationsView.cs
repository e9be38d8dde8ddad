using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.CustomerPro
{
    /// <summary>The account-receivable changes of a Pro customer.</summary>
    public class AccountReceivableNotificationsView : ChildDetailView
    {
        protected override int LayoutId => Resource.Layout.AccountReceivableNotificationsView;
    }
}
