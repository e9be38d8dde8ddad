// Stand-in for Mono.Android's Android.Views and Android.Views.InputMethods: views hold their state, nothing draws.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        CenterHorizontal = 1,
        Left = 3,
        Right = 5,
        CenterVertical = 16,
        Top = 48,
        Bottom = 80,
        Center = 17,
        Start = 8388611,
        End = 8388613
    }

    public interface IWindowManager
    {
        Display DefaultDisplay { get; }
    }

    /// <summary>The device's screen: a 1080 x 1920 phone.</summary>
    public class Display : Java.Lang.Object
    {
        public void GetSize(Android.Graphics.Point outSize)
        {
            var metrics = Android.App.Application.Context.Resources.DisplayMetrics;
            outSize.X = metrics.WidthPixels;
            outSize.Y = metrics.HeightPixels;
        }
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
        Outside = 4
    }

    /// <summary>A touch, as the host plays it.</summary>
    public class MotionEvent : Java.Lang.Object
    {
        private readonly float _x;
        private readonly float _y;

        public MotionEvent(MotionEventActions action, float x, float y)
        {
            Action = action;
            _x = x;
            _y = y;
        }

        public MotionEventActions Action { get; }

        public MotionEventActions ActionMasked => Action;

        public float GetX() => _x;

        public float GetY() => _y;

        public static MotionEvent Obtain(MotionEvent other) => new MotionEvent(other.Action, other._x, other._y);
    }

    public enum Keycode
    {
        Unknown = 0,
        Back = 4,
        Enter = 66
    }

    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(Keycode keyCode)
        {
            KeyCode = keyCode;
        }

        public Keycode KeyCode { get; }
    }

    public enum FocusSearchDirection
    {
        Backward = 1,
        Forward = 2,
        Left = 17,
        Up = 33,
        Right = 66,
        Down = 130
    }

    public enum MeasureSpecMode
    {
        Unspecified = 0,
        Exactly = 1073741824,
        AtMost = -2147483648
    }

    public class ViewTreeObserver : Java.Lang.Object
    {
        private readonly System.Collections.Generic.List<IOnGlobalLayoutListener> _listeners = new System.Collections.Generic.List<IOnGlobalLayoutListener>();

        public interface IOnGlobalLayoutListener
        {
            void OnGlobalLayout();
        }

        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener) => _listeners.Add(listener);

        public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener listener) => _listeners.Remove(listener);

        /// <summary>Tells the listeners that the view tree was laid out (the host does so once a view is shown).</summary>
        internal void DispatchOnGlobalLayout() => _listeners.ToList().ForEach(x => x.OnGlobalLayout());
    }

    public class ViewConfiguration : Java.Lang.Object
    {
        public int ScaledTouchSlop => (int)(8 * Android.App.Application.Context.Resources.DisplayMetrics.Density);

        public static ViewConfiguration Get(Context context) => new ViewConfiguration();
    }

    public class View : Java.Lang.Object
    {
        private bool _enabled = true;

        public View(Context context)
        {
            Context = context;
        }

        public View(Context context, IAttributeSet attrs) : this(context)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context)
        {
        }

        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context)
        {
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Context = Android.App.Application.Context;
        }

        public Context Context { get; }

        public int Id { get; set; }

        public ViewStates Visibility { get; set; }

        public virtual bool Enabled
        {
            get => _enabled;
            set => _enabled = value;
        }

        /// <summary>
        /// Every view starts clickable here, unlike Android, where a plain View is not clickable
        /// until it is set so or given a click listener.
        /// </summary>
        public bool Clickable { get; set; } = true;

        public bool Selected { get; set; }

        public float Alpha { get; set; } = 1f;

        public float ScaleX { get; set; } = 1f;

        public float ScaleY { get; set; } = 1f;

        public int ScrollX { get; set; }

        public int ScrollY { get; set; }

        /// <summary>The size it is laid out with: its own, its parent's (the screen's at the top) where it matches its parent, 0 where it wraps its content (nothing is measured here).</summary>
        public int Width => LayoutParameters?.Width == ViewGroup.LayoutParams.MatchParent ? Parent?.Width ?? Android.App.Application.Context.Resources.DisplayMetrics.WidthPixels : Math.Max(0, LayoutParameters?.Width ?? 0);

        public int Height => LayoutParameters?.Height == ViewGroup.LayoutParams.MatchParent ? Parent?.Height ?? Android.App.Application.Context.Resources.DisplayMetrics.HeightPixels : Math.Max(0, LayoutParameters?.Height ?? 0);

        public int MeasuredWidth { get; private set; }

        public int MeasuredHeight { get; private set; }

        public Android.Graphics.Drawables.Drawable Background { get; set; }

        public ViewGroup.LayoutParams LayoutParameters { get; set; }

        public ViewTreeObserver ViewTreeObserver { get; } = new ViewTreeObserver();

        public Java.Lang.Object Tag { get; set; }

        /// <summary>
        /// A view always has a window token here, a new Binder for each view; Android gives null
        /// for a view that is not attached to a window.
        /// </summary>
        public IBinder WindowToken { get; } = new Binder();

        public ViewGroup Parent { get; internal set; }

        public bool HasFocus { get; private set; }

        public event EventHandler Click;

        public int PaddingLeft { get; private set; }

        public int PaddingTop { get; private set; }

        public int PaddingRight { get; private set; }

        public int PaddingBottom { get; private set; }

        /// <summary>The view's edges in its parent (no layout pass runs here: the top is 0 and the bottom its height).</summary>
        public int Top { get; set; }

        public int Bottom => Top + Height;

        public int LayoutRequests { get; private set; }

        public void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        /// <summary>
        /// This only counts the request and no layout pass follows, unlike Android, which schedules
        /// a measure and layout of the tree.
        /// </summary>
        public void RequestLayout()
        {
            LayoutRequests++;
        }

        /// <summary>Moves the view to the end of its parent's children (drawn last, on top).</summary>
        public void BringToFront()
        {
            var parent = Parent;
            if (parent != null)
            {
                parent.RemoveView(this);
                parent.AddView(this);
            }
        }

        /// <summary>
        /// Both measure specs are ignored, unlike Android, where the view sizes itself from them. A
        /// MatchParent (-1) or WrapContent (-2) width or height measures 0 here, so a view inflated
        /// with wrap_content measures 0 x 0.
        /// </summary>
        public void Measure(int widthMeasureSpec, int heightMeasureSpec)
        {
            MeasuredWidth = Math.Max(0, LayoutParameters?.Width ?? 0);
            MeasuredHeight = Math.Max(0, LayoutParameters?.Height ?? 0);
        }

        /// <summary>The view with this id (this one or, in a group, one of its views), or null as on a device when the layout has none; a view of another type throws, as Xamarin's cast does.</summary>
        public T FindViewById<T>(int id) where T : View
        {
            return (T)ViewGroup.Find(this, id);
        }

        public View FindViewById(int id) => FindViewById<View>(id);

        public virtual void ClearFocus()
        {
            if (HasFocus)
            {
                HasFocus = false;
                OnFocusChanged(false, FocusSearchDirection.Forward, null);
            }
        }

        protected virtual void OnFocusChanged(bool gainFocus, FocusSearchDirection direction, Android.Graphics.Rect previouslyFocusedRect)
        {
        }

        /// <summary>
        /// A disabled view returns false here without raising Click; Android's performClick calls
        /// the click listener whatever the enabled state.
        /// </summary>
        public bool PerformClick()
        {
            if (!Enabled || Click == null)
            {
                return false;
            }

            Click(this, EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// ViewGroup does not override this here, so a touch on a group reaches only the group's
        /// own OnTouchEvent. Neither its children nor OnInterceptTouchEvent see it, unlike Android.
        /// </summary>
        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            return OnTouchEvent(e);
        }

        /// <summary>A tap (down then up) clicks the view.</summary>
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            // An Up clicks whether or not a Down came first and wherever it lands, unlike Android,
            // which clicks only after a press kept inside the view.
            if (e.Action == MotionEventActions.Up && Clickable)
            {
                return PerformClick();
            }

            return Clickable;
        }

        public virtual bool OnKeyDown(Keycode keyCode, KeyEvent e) => false;

        public virtual bool OnKeyUp(Keycode keyCode, KeyEvent e) => false;

        public virtual bool OnKeyLongPress(Keycode keyCode, KeyEvent e) => false;

        public void ClearAnimation()
        {
            Animation = null;
        }

        /// <summary>
        /// This only stores the animation and nothing plays, unlike Android.
        /// </summary>
        public void StartAnimation(Android.Views.Animations.Animation animation)
        {
            Animation = animation;
        }

        public Android.Views.Animations.Animation Animation { get; private set; }

        public float TranslationZ { get; set; }

        /// <summary>A view of this type made as the layout inflater makes it (with the layout's attributes, when given).</summary>
        internal static View Make(Type type, Context context, IAttributeSet attrs)
        {
            var flags = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            var withContext = type.GetConstructor(flags, null, new[] { typeof(Context) }, null);
            var withAttributes = type.GetConstructor(flags, null, new[] { typeof(Context), typeof(IAttributeSet) }, null);
            var view = withAttributes != null && (attrs != null || withContext == null)
                ? (View)withAttributes.Invoke(new object[] { context, attrs })
                : withContext != null
                    ? (View)withContext.Invoke(new object[] { context })
                    : (View)Activator.CreateInstance(type, flags, null, new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer }, null);
            view.LayoutParameters ??= new ViewGroup.MarginLayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
            return view;
        }

        /// <summary>The view tree is laid out (the host does so once a view is shown): each view's global layout listeners are told, and a list makes its items' views (and lays them out)</summary>
        internal static void LayOut(View view)
        {
            view?.ViewTreeObserver.DispatchOnGlobalLayout();
            (view as Android.Widget.AbsListView)?.OnLaidOut();
            for (var i = 0; view is ViewGroup group && !(view is Android.Widget.AbsListView) && i < group.ChildCount; i++)
            {
                LayOut(group.GetChildAt(i));
            }
        }

        public static class MeasureSpec
        {
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & 0x3FFFFFFF) | (int)mode;
        }
    }

    public class ViewGroup : View
    {
        private readonly List<View> _children = new List<View>();

        public ViewGroup(Context context) : base(context)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public bool DisallowInterceptTouchEvent { get; private set; }

        public void RequestDisallowInterceptTouchEvent(bool disallowIntercept)
        {
            DisallowInterceptTouchEvent = disallowIntercept;
            Parent?.RequestDisallowInterceptTouchEvent(disallowIntercept);
        }

        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public int Width { get; set; }

            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public int LeftMargin { get; set; }

            public int TopMargin { get; set; }

            public int RightMargin { get; set; }

            public int BottomMargin { get; set; }
        }

        public int ChildCount => _children.Count;

        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

        /// <summary>
        /// A child that already has a parent is added anyway, and adding it a second time lists it
        /// twice, unlike Android, which throws IllegalStateException.
        /// </summary>
        public virtual void AddView(View child)
        {
            _children.Add(child);
            child.Parent = this;
        }

        public virtual void RemoveView(View view)
        {
            if (_children.Remove(view))
            {
                view.Parent = null;
            }
        }

        public virtual void RemoveAllViews()
        {
            foreach (var child in _children)
            {
                child.Parent = null;
            }

            _children.Clear();
        }

        internal static View Find(View view, int id)
        {
            if (view.Id == id)
            {
                return view;
            }

            if (view is ViewGroup group)
            {
                foreach (var child in group._children)
                {
                    var found = Find(child, id);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }

            return null;
        }
    }

    public class LayoutInflater : Java.Lang.Object
    {
        public LayoutInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; }

        public static LayoutInflater From(Context context)
        {
            return new LayoutInflater(context);
        }

        private static readonly System.Xml.Linq.XNamespace AndroidNamespace = "http://schemas.android.com/apk/res/android";

        /// <summary>Told of each view made from a layout file, with its attributes (how a binding layer reads the views' bindings).</summary>
        public Action<View, IAttributeSet> ViewInflated { get; set; }

        /// <summary>Inflates the app's layout file (Resources/layout/&lt;name&gt;.xml beside the app) into its views; a layout the app doesn't ship throws, as on a device.</summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = Create(Layouts.GetOrAdd(resource, LoadLayout));
            // With a root but attachToRoot false, the root is ignored, unlike Android, which gives
            // the view layout params made by the root; here they come from the layout's own sizes.
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }

            return view;
        }

        public View Inflate(int resource, ViewGroup root)
        {
            return Inflate(resource, root, root != null);
        }

        /// <summary>The layouts read so far, by id: a layout file is read once, however many views are inflated from it.</summary>
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<int, System.Xml.Linq.XElement> Layouts = new System.Collections.Concurrent.ConcurrentDictionary<int, System.Xml.Linq.XElement>();

        /// <summary>The layout file with this id; one the app doesn't ship throws, as on a device.</summary>
        private static System.Xml.Linq.XElement LoadLayout(int resource)
        {
            var name = ResourceField("Layout", f => (int)f.GetValue(null) == resource)?.Name;
            var path = name == null ? null : System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", "layout", name + ".xml");
            return path != null && System.IO.File.Exists(path)
                ? System.Xml.Linq.XElement.Load(path)
                : throw new Android.Content.Res.Resources.NotFoundException($"layout {name ?? resource.ToString()} is not in the app");
        }

        private View Create(System.Xml.Linq.XElement element)
        {
            var name = element.Name.LocalName;
            var type = (name.Contains('.') ? new[] { name } : new[] { "Android.Widget." + name, "Android.Views." + name, "Android.Webkit." + name })
                .SelectMany(x => AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(x))).First(x => x != null);
            var attributes = new XmlAttributeSet(element);
            var view = View.Make(type, Context, attributes);
            view.LayoutParameters = new ViewGroup.MarginLayoutParams(Size(element, "layout_width"), Size(element, "layout_height"));
            ViewInflated?.Invoke(view, attributes);
            var id = (string)element.Attribute(AndroidNamespace + "id");
            if (id != null)
            {
                view.Id = (int)ResourceField("Id", f => f.Name == id.Substring(id.IndexOf('/') + 1)).GetValue(null);
            }

            var tag = (string)element.Attribute(AndroidNamespace + "tag");
            if (tag != null)
            {
                view.Tag = new Java.Lang.String(tag);
            }

            var background = (string)element.Attribute(AndroidNamespace + "background");
            if (background != null && background.StartsWith("@drawable/"))
            {
                view.Background = Drawable(background.Substring("@drawable/".Length));
            }

            foreach (var child in element.Elements())
            {
                ((ViewGroup)view).AddView(Create(child));
            }

            return view;
        }

        /// <summary>The kind (root element) of each drawable read so far, by name: a drawable file is read once.</summary>
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, string> DrawableKinds = new System.Collections.Concurrent.ConcurrentDictionary<string, string>();

        /// <summary>The app's drawable of this name (Resources/drawable/&lt;name&gt;.xml beside the app): a shape is a GradientDrawable; one it doesn't ship throws, as on a device.</summary>
        private static Android.Graphics.Drawables.Drawable Drawable(string name)
        {
            var kind = DrawableKinds.GetOrAdd(name, unused =>
            {
                var path = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", "drawable", name + ".xml");
                return System.IO.File.Exists(path) ? System.Xml.Linq.XElement.Load(path).Name.LocalName : throw new Android.Content.Res.Resources.NotFoundException($"drawable {name} is not in the app");
            });
            return kind == "shape" ? new Android.Graphics.Drawables.GradientDrawable() : new Android.Graphics.Drawables.Drawable();
        }

        /// <summary>A layout size attribute: match_parent, wrap_content (or none), or a size in dp or px.</summary>
        private int Size(System.Xml.Linq.XElement element, string name)
        {
            var value = (string)element.Attribute(AndroidNamespace + name) ?? "wrap_content";
            return value == "match_parent" || value == "fill_parent" ? ViewGroup.LayoutParams.MatchParent
                : value == "wrap_content" ? ViewGroup.LayoutParams.WrapContent
                : (int)Context.Resources.ToPixels(value);
        }

        /// <summary>A constant of the app's Resource class (its kind: Layout, Id …).</summary>
        internal static System.Reflection.FieldInfo ResourceField(string kind, Func<System.Reflection.FieldInfo, bool> match)
        {
            return ResourceTypes.Value.Where(t => t.Name == kind).SelectMany(t => t.GetFields()).FirstOrDefault(f => f.IsLiteral && match(f));
        }

        private static readonly Lazy<List<Type>> ResourceTypes = new Lazy<List<Type>>(() =>
            AppDomain.CurrentDomain.GetAssemblies().Where(a => a.GetReferencedAssemblies().Any(r => r.Name == typeof(View).Assembly.GetName().Name))
                .SelectMany(a => a.GetTypes().Where(t => t.DeclaringType?.Name == "Resource")).ToList());

        /// <summary>The attributes of a layout file's element.</summary>
        private class XmlAttributeSet : Java.Lang.Object, IAttributeSet
        {
            private readonly System.Xml.Linq.XElement _element;

            public XmlAttributeSet(System.Xml.Linq.XElement element)
            {
                _element = element;
            }

            public string GetAttributeValue(string namespaceUri, string name) => (string)_element.Attribute(System.Xml.Linq.XName.Get(name, namespaceUri ?? string.Empty));
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum HideSoftInputFlags
    {
        None = 0,
        ImplicitOnly = 1,
        NotAlways = 2
    }

    public enum ShowFlags
    {
        Implicit = 1,
        Forced = 2
    }

    /// <summary>The soft keyboard: records whether it is shown.</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        public bool IsKeyboardShown { get; private set; }

        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags)
        {
            var wasShown = IsKeyboardShown;
            IsKeyboardShown = false;
            return wasShown;
        }

        public bool ShowSoftInput(Android.Views.View view, ShowFlags flags)
        {
            IsKeyboardShown = true;
            return true;
        }

        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags)
        {
            IsKeyboardShown = !IsKeyboardShown;
        }
    }
}

namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object
    {
        internal Animation(int resourceId)
        {
            ResourceId = resourceId;
        }

        public int ResourceId { get; }
    }

    public static class AnimationUtils
    {
        /// <summary>
        /// The anim resource is not read. Any id, even one the app doesn't ship, gives an Animation
        /// holding only that id, unlike Android, which parses it and throws
        /// Resources.NotFoundException for a missing one.
        /// </summary>
        public static Animation LoadAnimation(Context context, int id) => new Animation(id);
    }
}

namespace Android.Views
{
    /// <summary>A placeholder that is replaced by its layout when inflated.</summary>
    public sealed class ViewStub : View
    {
        public ViewStub(Context context) : base(context)
        {
        }

        public ViewStub(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public LayoutInflater LayoutInflater { get; set; }

        public int LayoutResource { get; set; }

        public View Inflate()
        {
            var inflater = LayoutInflater ?? new LayoutInflater(Context);
            var view = inflater.Inflate(LayoutResource, null, false);
            // The stub's own id goes to the inflated view; Android uses the stub's inflatedId and
            // keeps the layout's id when that is unset.
            view.Id = Id;
            var parent = Parent;
            // Without a parent the view is returned unattached, while Android's ViewStub throws
            // IllegalStateException in that case.
            if (parent != null)
            {
                parent.RemoveView(this);
                // The view goes to the end of the parent's children, not to the stub's index, and
                // it does not take the stub's layout params as it does on Android.
                parent.AddView(view);
            }

            return view;
        }
    }
}
