// Stand-in for the Android device (stubs/AndroidHost): the app's own views, created and bound for the view models the console shows.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using EvbeNex.Droid;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;
using Plugin.CurrentActivity;

namespace AndroidHost
{
    /// <summary>
    /// The view of each view model shown: an activity is launched, a fragment is created in
    /// the activity on top; its layout, InitView and bindings run, so that what the view itself does (open a picker, save a file,
    /// open the store) happens. The view model's life cycle stays the presenter's.
    /// </summary>
    public class AppViews
    {
        private readonly MvxAndroidViewPresenter _viewFinder = new MvxAndroidViewPresenter(new[] { typeof(Setup).Assembly });
        private readonly Activity _window = new Activity();
        private readonly Dictionary<IMvxViewModel, (IMvxAndroidView View, View Root)> _views = new Dictionary<IMvxViewModel, (IMvxAndroidView, View)>();

        /// <summary>
        /// Creates and binds the view model's view; what went wrong (no view, its layout missing, an exception), or null
        /// </summary>
        public string Create(IMvxViewModel viewModel)
        {
            var viewType = _viewFinder.FindViewType(viewModel.GetType());
            if (viewType == null || viewType.IsAbstract)
            {
                return $"error: the app has no view for {viewModel.GetType().Name}";
            }

            try
            {
                var view = (IMvxAndroidView)Activator.CreateInstance(viewType);
                View root;
                if (view is MvxFragment fragment)
                {
                    fragment.ViewModel = viewModel;
                    fragment.OnAttach(fragment.Activity = CrossCurrentActivity.Current.Activity ?? _window);
                    fragment.OnCreate(null);
                    root = fragment.OnCreateView(fragment.LayoutInflater, null, null);
                    fragment.OnViewCreated(root, null);
                    fragment.OnResume();
                }
                else
                {
                    var activity = (MvxActivity)view;
                    activity.ViewModel = viewModel;
                    activity.Launch();
                    root = activity.FindViewById<View>(Android.Resource.Id.Content);
                }

                lock (_views)
                {
                    _views[viewModel] = (view, root);
                }

                View.LayOut(root);
                return null;
            }
            catch (Exception e)
            {
                return $"error in {viewType.Name}, the view of {viewModel.GetType().Name}: {Program.Describe(e)}";
            }
        }

        /// <summary>
        /// True when the view model's view is an activity (the pages shown over it up to the next activity are its fragments)
        /// </summary>
        public bool IsActivity(IMvxViewModel viewModel) => typeof(Activity).IsAssignableFrom(_viewFinder.FindViewType(viewModel.GetType()));

        /// <summary>
        /// Closes the view model's view; what went wrong, or null
        /// </summary>
        public string Destroy(IMvxViewModel viewModel)
        {
            (IMvxAndroidView View, View Root) view;
            lock (_views)
            {
                if (!_views.Remove(viewModel, out view))
                {
                    return null;
                }
            }

            try
            {
                if (view.View is Activity activity)
                {
                    activity.Finish();
                }
                else if (view.View is MvxFragment fragment)
                {
                    fragment.OnPause();
                    fragment.OnDestroyView();
                    fragment.OnDestroy();
                    fragment.OnDetach();
                }

                return null;
            }
            catch (Exception e)
            {
                return $"error in {view.View.GetType().Name}, the view of {viewModel.GetType().Name}: {Program.Describe(e)}";
            }
        }

        /// <summary>
        /// The view with this id (a name of Resource.Id) in the view model's view, or null
        /// </summary>
        public View Find(IMvxViewModel viewModel, string idName)
        {
            var id = typeof(Resource.Id).GetField(idName)?.GetValue(null) as int?;
            lock (_views)
            {
                return id != null && _views.TryGetValue(viewModel, out var view) && view.Root != null ? ViewGroup.Find(view.Root, id.Value) : null;
            }
        }
    }
}
