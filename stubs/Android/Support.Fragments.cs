// Stand-in for the Android Support fragments (Android.Support.V4.App): the fragment life-cycle methods; the console host (stubs/AndroidHost) creates the fragments it shows.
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
        /// <summary>The activity showing the fragment (no fragment host runs here: set by whoever shows it).</summary>
        public Activity Activity { get; set; }

        public Context Context => Activity;

        public Bundle Arguments { get; set; }

        public LayoutInflater LayoutInflater => new LayoutInflater(Activity);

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
            // With no Activity set, this throws NullReferenceException, whereas the support
            // Fragment throws IllegalStateException when it is not attached.
            Activity.StartActivity(intent);
        }

        public void StartActivityForResult(Intent intent, int requestCode)
        {
            // This needs no attached activity: the callback given to Device passes its result and
            // data to OnActivityResult with this requestCode.
            Device.StartActivityForResult(intent, (result, data) => OnActivityResult(requestCode, result, data));
        }
    }

    public class FragmentActivity : Activity
    {
    }
}
