using Android.OS;
using Android.Views;
using MvvmCross.Droid.Support.V4;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace EvbeNex.Droid.Views.Base
{
    /// <summary>
    /// A fragment of the app: its layout (LayoutId) inflated with its binding context, then InitView and CreateBinding.
    /// </summary>
    public abstract class BaseFragmentView : MvxFragment
    {
        protected abstract int LayoutId { get; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            // The base's view is not used. BindingInflate gives the layout's bindings this
            // fragment's context. The null root leaves attaching to the host.
            var view = this.BindingInflate(LayoutId, null);
            // InitView runs before CreateBinding, so the views a binding targets are already
            // found.
            InitView(view);
            CreateBinding();
            return view;
        }

        protected virtual void InitView(View view)
        {
        }

        protected virtual void CreateBinding()
        {
        }
    }
}
