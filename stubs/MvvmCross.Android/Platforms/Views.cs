// Stand-in for MvvmCross's Android platform: activities bound to view models, the splash screen that runs the setup, and the presenter that starts activities.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Core;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Platforms.Android.Views
{
    public interface IMvxAndroidView : IMvxView, IMvxBindingContextOwner
    {
        object DataContext { get; set; }
    }

    public class MvxActivity : global::Android.Support.V4.App.FragmentActivity, IMvxAndroidView, IMvxLayoutInflaterHolder
    {
        private IMvxViewModel _viewModel;

        public MvxActivity()
        {
            BindingContext = new MvxAndroidBindingContext(this, this);
        }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public IMvxViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                _viewModel = value;
                DataContext = value;
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (ViewModel == null && DataContext == null)
            {
                ViewModel = MvxAndroidViewPresenter.TakeViewModel(Intent);
            }

            MvxAndroidViewPresenter.Shown(this);
            ViewModel?.ViewCreated();
        }

        protected override void OnResume()
        {
            base.OnResume();
            ViewModel?.ViewAppearing();
            ViewModel?.ViewAppeared();
        }

        protected override void OnPause()
        {
            ViewModel?.ViewDisappearing();
            base.OnPause();
        }

        protected override void OnStop()
        {
            ViewModel?.ViewDisappeared();
            base.OnStop();
        }

        protected override void OnDestroy()
        {
            MvxAndroidViewPresenter.Closed(this);
            ViewModel?.ViewDestroy(IsFinishing);
            BindingContext.ClearAllBindings();
            base.OnDestroy();
        }
    }

    public class MvxActivity<TViewModel> : MvxActivity where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get => (TViewModel)base.ViewModel;
            set => base.ViewModel = value;
        }
    }

    /// <summary>The launcher: shows its layout, runs the app's setup, then the app start (the start view model's activity).</summary>
    public abstract class MvxSplashScreenActivity<TMvxAndroidSetup, TApplication> : MvxActivity
        where TMvxAndroidSetup : MvxAndroidSetup<TApplication>
        where TApplication : class, IMvxApplication
    {
        private readonly int _resourceId;

        protected MvxSplashScreenActivity(int resourceId = 0)
        {
            _resourceId = resourceId;
        }

        /// <summary>The app start run when the splash screen resumes (null before).</summary>
        public Task StartTask { get; private set; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            if (_resourceId != 0)
            {
                SetContentView(_resourceId);
            }

            MvxAndroidSetupSingleton.EnsureInitialized(typeof(TMvxAndroidSetup));
        }

        protected override void OnResume()
        {
            base.OnResume();
            if (StartTask == null)
            {
                StartTask = RunAppStartAsync();
            }
        }

        protected virtual async Task RunAppStartAsync()
        {
            await MvxAndroidSetupSingleton.Setup.StartAsync();
            Finish();
        }
    }
}

namespace MvvmCross.Platforms.Android.Presenters
{
    /// <summary>Shows a view model by starting its activity (found by name: XViewModel → XView); closes it by finishing the activity.</summary>
    public class MvxAndroidViewPresenter : IMvxViewPresenter
    {
        public const string ViewModelRequestKey = "MvxViewModelRequestKey";

        private static readonly Dictionary<string, IMvxViewModel> PendingViewModels = new Dictionary<string, IMvxViewModel>();
        private static readonly List<IMvxAndroidView> ShownViews = new List<IMvxAndroidView>();
        private readonly List<Type> _viewTypes;

        public MvxAndroidViewPresenter(IEnumerable<Assembly> viewAssemblies)
        {
            _viewTypes = viewAssemblies.SelectMany(SafeTypes)
                .Where(t => typeof(IMvxAndroidView).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition)
                .ToList();
        }

        /// <summary>The views now shown, oldest first.</summary>
        public static IReadOnlyList<IMvxAndroidView> Views
        {
            get
            {
                lock (ShownViews)
                {
                    return ShownViews.ToList();
                }
            }
        }

        public Type FindViewType(Type viewModelType)
        {
            var name = viewModelType.Name.EndsWith("ViewModel") ? viewModelType.Name.Substring(0, viewModelType.Name.Length - "ViewModel".Length) : viewModelType.Name;
            return _viewTypes.FirstOrDefault(t => t.BaseType != null && t.BaseType.IsGenericType && t.BaseType.GetGenericArguments().Contains(viewModelType))
                   ?? _viewTypes.FirstOrDefault(t => t.Name == name + "View")
                   ?? _viewTypes.FirstOrDefault(t => t.Name == name + "Activity")
                   ?? _viewTypes.FirstOrDefault(t => t.Name == name);
        }

        public Task<bool> Show(MvxViewModelRequest request)
        {
            var viewType = FindViewType(request.ViewModelType);
            if (viewType == null || !typeof(Activity).IsAssignableFrom(viewType))
            {
                return Task.FromResult(false);
            }

            var intent = new Intent(Application.Context, viewType);
            if (request is MvxViewModelInstanceRequest instanceRequest)
            {
                var key = Guid.NewGuid().ToString("N");
                lock (PendingViewModels)
                {
                    PendingViewModels[key] = instanceRequest.ViewModelInstance;
                }

                intent.PutExtra(ViewModelRequestKey, key);
            }

            Application.Context.StartActivity(intent);
            return Task.FromResult(true);
        }

        public Task<bool> Close(IMvxViewModel viewModel)
        {
            var view = Views.LastOrDefault(v => ReferenceEquals(v.ViewModel, viewModel));
            if (view is Activity activity)
            {
                activity.Finish();
                return Task.FromResult(true);
            }

            return Task.FromResult(false);
        }

        internal static IMvxViewModel TakeViewModel(Intent intent)
        {
            var key = intent?.GetStringExtra(ViewModelRequestKey);
            if (key == null)
            {
                return null;
            }

            lock (PendingViewModels)
            {
                if (PendingViewModels.TryGetValue(key, out var viewModel))
                {
                    PendingViewModels.Remove(key);
                    return viewModel;
                }
            }

            return null;
        }

        internal static void Shown(IMvxAndroidView view)
        {
            lock (ShownViews)
            {
                ShownViews.Add(view);
            }
        }

        internal static void Closed(IMvxAndroidView view)
        {
            lock (ShownViews)
            {
                ShownViews.Remove(view);
            }
        }

        private static IEnumerable<Type> SafeTypes(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }
}
