using System.Windows.Input;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using EvbeNex.Core;
using EvbeNex.Core.Helpers.Interface;
using EvbeNex.Core.Helpers.Static;
using EvbeNex.Core.ViewModels;
using EvbeNex.Shared.Models;
using MvvmCross;
using MvvmCross.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Base
{
    /// <summary>
    /// The main shell. Once created it shows the initial view of the view model; a tapped push notification (its data under
    /// ConstVariables.NotificationDataObjectKey) is handed to the view model through IEventDataTransferHelper.NotificationClickHandler;
    /// an attachment's address set in CurrentFileUrl is opened on the device.
    /// </summary>
    [Activity(Theme = "@style/AppTheme.Base", LaunchMode = LaunchMode.SingleTop, ScreenOrientation = ScreenOrientation.Portrait)]
    public class MasterView : UtilityView
    {
        private string _currentFileUrl;

        /// <summary>Whether the main shell is in front (push messages then go to it instead of the splash screen).</summary>
        public static bool IsAppInForeground { get; private set; }

        protected override int LayoutId => Resource.Layout.MasterView;

        /// <summary>
        /// Bound in CreateBinding, which base.OnCreate runs, so it is set by the time OnCreate
        /// executes it.
        /// </summary>
        public ICommand ShowInititalViewCommand { get; set; }

        public string CurrentFileUrl
        {
            get => _currentFileUrl;
            set
            {
                // Null or empty only stores the value. Any other set opens the address, even when
                // it repeats the last one.
                _currentFileUrl = value;
                if (!string.IsNullOrEmpty(value))
                {
                    // The address goes to whichever app on the device handles it.
                    StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(value)));
                }
            }
        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // The initial view comes first, then the notification that launched the shell, so the
            // handler acts on a shell that is already showing.
            ShowInititalViewCommand?.Execute(null);
            HandleRemoteNotification(Intent);
        }

        protected override void CreateBinding()
        {
            base.CreateBinding();
            var set = this.CreateBindingSet<MasterView, MasterViewModel>();
            set.Bind(this).For(v => v.ShowInititalViewCommand).To(vm => vm.ShowInititalViewCommand);
            set.Bind(this).For(v => v.CurrentFileUrl).To(vm => vm.CurrentFileUrl);
            set.Apply();
        }

        /// <summary>
        /// With SingleTop, a notification tap while the shell is on top arrives here instead of
        /// creating a new shell.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            HandleRemoteNotification(intent);
        }

        protected override void OnResume()
        {
            base.OnResume();
            IsAppInForeground = true;
        }

        protected override void OnPause()
        {
            // Cleared before the base pause, so pushes arriving during the pause no longer count
            // the shell as in front.
            IsAppInForeground = false;
            base.OnPause();
        }

        private void HandleRemoteNotification(Intent intent)
        {
            var json = intent?.GetStringExtra(ConstVariables.NotificationDataObjectKey);
            // No notification data, or no registered helper, leaves the intent unhandled.
            if (string.IsNullOrEmpty(json) || !Mvx.IoCProvider.TryResolve<IEventDataTransferHelper>(out var eventDataTransferHelper))
            {
                return;
            }

            // The shell is the sender; with no handler set, the notification is dropped.
            eventDataTransferHelper.NotificationClickHandler?.Invoke(this, JsonHelper.Deserialize<NotificationInfoDto>(json));
        }
    }
}
