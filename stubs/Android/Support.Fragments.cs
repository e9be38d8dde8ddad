// Stand-in for the Android Support fragments (Android.Support.V4.App): fragments run their life cycle when a transaction adds or removes them.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.Support.V4.App
{
    using View = Android.Views.View;

    public class Fragment : Java.Lang.Object
    {
        public Activity Activity { get; internal set; }

        public Context Context => Activity;

        public View View { get; private set; }

        public bool IsAdded => Activity != null;

        public bool IsResumed { get; private set; }

        public Bundle Arguments { get; set; }

        public LayoutInflater LayoutInflater => new LayoutInflater(Activity);

        public FragmentManager ChildFragmentManager => _childFragmentManager ??= new FragmentManager(Activity);

        private FragmentManager _childFragmentManager;

        public virtual void OnAttach(Context context)
        {
        }

        public virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnViewCreated(View view, Bundle savedInstanceState)
        {
        }

        public virtual void OnResume()
        {
        }

        public virtual void OnPause()
        {
        }

        public virtual void OnDestroyView()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public virtual void OnDetach()
        {
        }

        public virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        public Android.Content.Res.Resources Resources => (Activity ?? Android.App.Application.Context).Resources;

        public void StartActivity(Intent intent)
        {
            Activity.StartActivity(intent);
        }

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            Activity.StartActivity(intent);
        }

        internal void Attach(Activity activity, ViewGroup container)
        {
            Activity = activity;
            OnAttach(activity);
            OnCreate(null);
            View = OnCreateView(LayoutInflater, container, null);
            if (View != null)
            {
                container?.AddView(View);
                OnViewCreated(View, null);
            }

            IsResumed = true;
            OnResume();
        }

        internal void Detach()
        {
            if (IsResumed)
            {
                IsResumed = false;
                OnPause();
            }

            OnDestroyView();
            View?.Parent?.RemoveView(View);
            OnDestroy();
            OnDetach();
            View = null;
            Activity = null;
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        private readonly Activity _activity;
        private readonly List<(int ContainerId, Fragment Fragment)> _fragments = new List<(int, Fragment)>();

        public FragmentManager(Activity activity)
        {
            _activity = activity;
        }

        public IList<Fragment> Fragments => _fragments.ConvertAll(f => f.Fragment);

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        internal void Add(int containerViewId, Fragment fragment)
        {
            _fragments.Add((containerViewId, fragment));
            fragment.Attach(_activity, containerViewId == 0 ? null : _activity.FindViewById<ViewGroup>(containerViewId));
        }

        internal void Replace(int containerViewId, Fragment fragment)
        {
            foreach (var entry in _fragments.FindAll(f => f.ContainerId == containerViewId))
            {
                Remove(entry.Fragment);
            }

            Add(containerViewId, fragment);
        }

        internal void Remove(Fragment fragment)
        {
            if (_fragments.RemoveAll(f => ReferenceEquals(f.Fragment, fragment)) > 0)
            {
                fragment.Detach();
            }
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager _manager;
        private readonly List<Action> _operations = new List<Action>();

        internal FragmentTransaction(FragmentManager manager)
        {
            _manager = manager;
        }

        public FragmentTransaction Add(int containerViewId, Fragment fragment)
        {
            _operations.Add(() => _manager.Add(containerViewId, fragment));
            return this;
        }

        public FragmentTransaction Replace(int containerViewId, Fragment fragment)
        {
            _operations.Add(() => _manager.Replace(containerViewId, fragment));
            return this;
        }

        public FragmentTransaction Remove(Fragment fragment)
        {
            _operations.Add(() => _manager.Remove(fragment));
            return this;
        }

        public int Commit()
        {
            foreach (var operation in _operations)
            {
                operation();
            }

            _operations.Clear();
            return 0;
        }
    }

    public class FragmentActivity : Activity
    {
        private FragmentManager _supportFragmentManager;

        public FragmentManager SupportFragmentManager => _supportFragmentManager ??= new FragmentManager(this);
    }
}
