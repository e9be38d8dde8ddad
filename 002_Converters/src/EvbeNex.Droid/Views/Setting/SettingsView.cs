/*
 * A settings screen on DetailView. In InitView it registers itself as a global layout listener on
 * the main settings layout and prepares a wrap-content RelativeLayout parameter set. The
 * registration is removed in OnDestroy, and the layout callback has an empty body.
 */
using Android.App;
using Android.Content.PM;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using EvbeNex.Core.ViewModels.Settings;
using EvbeNex.Droid.Views.Base;

namespace EvbeNex.Droid.Views.Setting
{
    /// <summary>
    /// With ScreenSize and Orientation listed in ConfigurationChanges, Android does not recreate
    /// the activity on rotation or screen size changes.
    /// </summary>
    [Activity(ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
		public class SettingsView : DetailView, ViewTreeObserver.IOnGlobalLayoutListener
		{
				private int _movedDistance;
				protected override int LayoutId => Resource.Layout.SettingsView_V3;
				private LinearLayout _settingLayout;
				RelativeLayout.LayoutParams _layoutParams;
				protected override void InitView(View view)
				{
						_settingLayout = view.FindViewById<LinearLayout>(Resource.Id.v3_setting_maindetailview);
						_settingLayout.ViewTreeObserver.AddOnGlobalLayoutListener(this);
						// The distance starts at zero on every InitView.
						_movedDistance = 0;
						
						_layoutParams = new RelativeLayout.LayoutParams(
								RelativeLayout.LayoutParams.WrapContent,
								RelativeLayout.LayoutParams.WrapContent);
				}

				public override void OnDestroy()
				{
						// Needs InitView to have set _settingLayout; otherwise this line throws
						// before base.OnDestroy runs.
						_settingLayout.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
						base.OnDestroy();
				}

				/// <summary>
				/// The ViewTreeObserver calls this after each layout pass while the listener is
				/// registered.
				/// </summary>
				public void OnGlobalLayout()
				{
				}
				
				protected override void CreateBinding()
				{
						var set = this.CreateBindingSet<SettingsView, SettingsViewModel>();
						set.Apply();
				}
		}
}
