// Stand-in for MvvmCross's Android binding: Android binding contexts, BindingInflate, adapters, list item views, list and grid views.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    public interface IMvxAndroidBindingContext : IMvxBindingContext, IMvxLayoutInflaterHolder
    {
        IMvxLayoutInflaterHolder LayoutInflaterHolder { get; set; }

        View BindingInflate(int resourceId, ViewGroup viewGroup);
    }

    public class MvxAndroidBindingContext : MvxBindingContext, IMvxAndroidBindingContext
    {
        private readonly Context _droidContext;

        public MvxAndroidBindingContext(Context droidContext, IMvxLayoutInflaterHolder layoutInflaterHolder, object source = null)
            : base(source)
        {
            _droidContext = droidContext;
            LayoutInflaterHolder = layoutInflaterHolder;
        }

        public IMvxLayoutInflaterHolder LayoutInflaterHolder { get; set; }

        public LayoutInflater LayoutInflater => LayoutInflaterHolder?.LayoutInflater ?? LayoutInflater.From(_droidContext);

        /// <summary>Inflates the layout (into viewGroup when given) and binds each view's MvxBind attribute ("Target Source; …") to the data context.</summary>
        public View BindingInflate(int resourceId, ViewGroup viewGroup)
        {
            var inflater = LayoutInflater;
            var owner = new BindingOwner { BindingContext = this };
            inflater.ViewInflated = (view, attributes) =>
            {
                var text = attributes.GetAttributeValue("http://schemas.android.com/apk/res-auto", "MvxBind") ?? string.Empty;
                foreach (var clause in text.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
                {
                    // Each clause is read only as a target name, then everything after the first
                    // space as the source path. MvvmCross's MvxBind syntax also takes converters,
                    // converter parameters, modes and fallbacks, and these are not parsed here.
                    var parts = clause.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                    new MvxFluentBindingDescription<View, object>(owner, view).For(parts[0]).To(parts[1]).Apply();
                }
            };
            return inflater.Inflate(resourceId, viewGroup, viewGroup != null);
        }

        private class BindingOwner : IMvxBindingContextOwner
        {
            public IMvxBindingContext BindingContext { get; set; }
        }
    }

    public static class MvxAndroidBindingContextHelpers
    {
        public static View BindingInflate(this IMvxBindingContextOwner owner, int resourceId, ViewGroup viewGroup)
        {
            return ((IMvxAndroidBindingContext)owner.BindingContext).BindingInflate(resourceId, viewGroup);
        }
    }
}

namespace MvvmCross.Platforms.Android.Binding.Views
{
    public interface IMvxLayoutInflaterHolder
    {
        LayoutInflater LayoutInflater { get; }
    }

    public interface IMvxAdapter : IListAdapter
    {
        IEnumerable ItemsSource { get; set; }

        int ItemTemplateId { get; set; }

        object GetRawItem(int position);
    }

    public interface IMvxListItemView
    {
        int TemplateId { get; }

        View Content { get; }

        object DataContext { get; set; }
    }

    /// <summary>Items of ItemsSource as list item views bound to each item; follows the source's collection changes.</summary>
    public class MvxAdapter : BaseAdapter, IMvxAdapter
    {
        private IEnumerable _itemsSource;

        public MvxAdapter(Context context) : this(context, new MvxAndroidBindingContext(context, null))
        {
        }

        public MvxAdapter(Context context, IMvxAndroidBindingContext bindingContext)
        {
            Context = context;
            BindingContext = bindingContext;
        }

        /// <summary>
        /// Both arguments are ignored and the parameterless base constructor runs, whereas
        /// MvvmCross passes them on to BaseAdapter's (IntPtr, JniHandleOwnership) constructor.
        /// </summary>
        protected MvxAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base()
        {
            Context = global::Android.App.Application.Context;
            BindingContext = new MvxAndroidBindingContext(Context, null);
        }

        public Context Context { get; }

        public IMvxAndroidBindingContext BindingContext { get; }

        public int ItemTemplateId { get; set; }

        public IEnumerable ItemsSource
        {
            get => _itemsSource;
            set
            {
                if (ReferenceEquals(_itemsSource, value))
                {
                    return;
                }

                if (_itemsSource is INotifyCollectionChanged oldSource)
                {
                    oldSource.CollectionChanged -= OnItemsSourceCollectionChanged;
                }

                _itemsSource = value;
                if (_itemsSource is INotifyCollectionChanged newSource)
                {
                    // The stub subscribes with a plain event handler, so the source keeps the
                    // adapter alive until another source is set. MvvmCross subscribes weakly.
                    newSource.CollectionChanged += OnItemsSourceCollectionChanged;
                }

                NotifyDataSetChanged();
            }
        }

        public override int Count => _itemsSource?.Cast<object>().Count() ?? 0;

        public object GetRawItem(int position) => _itemsSource?.Cast<object>().ElementAtOrDefault(position);

        /// <summary>
        /// The stub always returns null here, while MvvmCross wraps the raw item in a Java
        /// container object. Code that needs the item should call GetRawItem.
        /// </summary>
        public override Java.Lang.Object GetItem(int position) => null;

        public override long GetItemId(int position) => position;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            return GetBindableView(convertView, GetRawItem(position), parent, ItemTemplateId);
        }

        protected virtual View GetBindableView(View convertView, object dataContext, ViewGroup parent, int templateId)
        {
            if (convertView is IMvxListItemView listItem && listItem.TemplateId == templateId)
            {
                listItem.DataContext = dataContext;
                return convertView;
            }

            return CreateBindableView(dataContext, parent, templateId) as View;
        }

        protected virtual IMvxListItemView CreateBindableView(object dataContext, ViewGroup parent, int templateId)
        {
            return new MvxListItemView(Context, BindingContext.LayoutInflaterHolder, dataContext, parent, templateId);
        }

        private void OnItemsSourceCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            NotifyDataSetChanged();
        }
    }

    public class MvxListItemView : FrameLayout, IMvxListItemView, IMvxBindingContextOwner
    {
        public MvxListItemView(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object dataContext, ViewGroup parent, int templateId)
            : base(context)
        {
            TemplateId = templateId;
            var bindingContext = new MvxAndroidBindingContext(context, layoutInflaterHolder, dataContext);
            BindingContext = bindingContext;
            Content = bindingContext.BindingInflate(templateId, this);
            Content = GetChildAt(0) ?? Content;
        }

        public int TemplateId { get; }

        public View Content { get; }

        public IMvxBindingContext BindingContext { get; set; }

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }
    }

    /// <summary>Puts a new adapter on a list or grid view; it keeps the old adapter's items and template unless it has its own.</summary>
    internal static class MvxListAdapterSwap
    {
        /// <summary>The layout of the layout's MvxItemTemplate attribute ("@layout/name"), or 0.</summary>
        public static int ItemTemplateId(Context context, IAttributeSet attrs)
        {
            var template = attrs?.GetAttributeValue("http://schemas.android.com/apk/res-auto", "MvxItemTemplate");
            return template == null ? 0 : context.Resources.GetIdentifier(template.Substring(template.IndexOf('/') + 1), "layout", null);
        }

        public static void SetAdapter(AbsListView view, IMvxAdapter value)
        {
            var old = view.Adapter as IMvxAdapter;
            var itemsSource = old?.ItemsSource;
            var templateId = old?.ItemTemplateId ?? 0;
            view.Adapter = value;
            if (value != null)
            {
                value.ItemTemplateId = value.ItemTemplateId == 0 ? templateId : value.ItemTemplateId;
                value.ItemsSource = value.ItemsSource ?? itemsSource;
            }
        }
    }

    public class MvxListView : ListView, ViewTreeObserver.IOnGlobalLayoutListener
    {
        public MvxListView(Context context, IAttributeSet attrs) : this(context, attrs, new MvxAdapter(context))
        {
        }

        public MvxListView(Context context, IAttributeSet attrs, IMvxAdapter adapter) : base(context, attrs)
        {
            base.Adapter = adapter;
            adapter.ItemTemplateId = MvxListAdapterSwap.ItemTemplateId(context, attrs);
        }

        protected MvxListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            base.Adapter = new MvxAdapter(Context);
        }

        public new IMvxAdapter Adapter
        {
            get => base.Adapter as IMvxAdapter;
            set => MvxListAdapterSwap.SetAdapter(this, value);
        }

        public IEnumerable ItemsSource
        {
            get => Adapter?.ItemsSource;
            set => Adapter.ItemsSource = value;
        }

        public int ItemTemplateId
        {
            get => Adapter?.ItemTemplateId ?? 0;
            set => Adapter.ItemTemplateId = value;
        }

        public virtual void OnGlobalLayout()
        {
        }
    }

    public class MvxGridView : GridView, ViewTreeObserver.IOnGlobalLayoutListener
    {
        public MvxGridView(Context context, IAttributeSet attrs) : this(context, attrs, new MvxAdapter(context))
        {
        }

        public MvxGridView(Context context, IAttributeSet attrs, IMvxAdapter adapter) : base(context, attrs)
        {
            base.Adapter = adapter;
            adapter.ItemTemplateId = MvxListAdapterSwap.ItemTemplateId(context, attrs);
        }

        protected MvxGridView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            base.Adapter = new MvxAdapter(Context);
        }

        public new IMvxAdapter Adapter
        {
            get => base.Adapter as IMvxAdapter;
            set => MvxListAdapterSwap.SetAdapter(this, value);
        }

        public IEnumerable ItemsSource
        {
            get => Adapter?.ItemsSource;
            set => Adapter.ItemsSource = value;
        }

        public int ItemTemplateId
        {
            get => Adapter?.ItemTemplateId ?? 0;
            set => Adapter.ItemTemplateId = value;
        }

        public virtual void OnGlobalLayout()
        {
        }
    }
}
