/*
 * An edit-account-info screen on BaseEditAccountInfoView that only supplies its own layout.
 * InitView is overridden as empty. CreateBinding applies a binding set typed to
 * CamEditAccountInfoViewModel without adding any bindings.
 */
using MvvmCross.Binding.BindingContext;
using EvbeNex.Core.ViewModels.Settings.EditAccountInfos;
using EvbeNex.Droid.Views.Setting.EditAccountInfos;
using Android.Views;

namespace EvbeNex.Droid.Views.Setting.EditAccountInfos
{
    public class CamEditAccountInfoView : BaseEditAccountInfoView
    {
        #region properties and variables

        protected override int LayoutId => Resource.Layout.CAMEditAccountInfoLayout_V3;

        #endregion properties and variables

        protected override void InitView(View view) { }

        #region Constructor

        public CamEditAccountInfoView ()
        {
        }

				#endregion
				#region Override methods
				/// <summary>
				/// base.CreateBinding is not called here, so only this empty binding set is
				/// applied.
				/// </summary>
				protected override void CreateBinding()
				{
						var set = this.CreateBindingSet<CamEditAccountInfoView, CamEditAccountInfoViewModel>();

						set.Apply();
				}
				#endregion
		}
}
