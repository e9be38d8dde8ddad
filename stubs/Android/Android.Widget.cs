// Stand-in for Mono.Android's Android.Widget and Android.Text: widgets keep their state (text, input type), nothing draws.
using System;
using System.Collections;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Text;
using Android.Views.InputMethods;
using Android.Util;
using Android.Views;

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        Null = 0,
        ClassText = 1,
        ClassNumber = 2,
        ClassPhone = 3,
        ClassDatetime = 4,
        NumberFlagDecimal = 8192,
        TextVariationEmailAddress = 32,
        TextVariationPassword = 128
    }

    public interface ISpanned
    {
    }

    public enum FromHtmlOptions
    {
        ModeLegacy = 0,
        ModeCompact = 63
    }

    /// <summary>Html text: the markup is kept; tags are taken out of the plain text.</summary>
    public static class Html
    {
        public static ISpanned FromHtml(string source) => new Spanned(source);

        /// <summary>
        /// The flags are ignored here; on Android, compact and legacy modes differ in how many line
        /// breaks separate blocks.
        /// </summary>
        public static ISpanned FromHtml(string source, FromHtmlOptions flags) => new Spanned(source);

        private class Spanned : Java.Lang.Object, ISpanned
        {
            private readonly string _text;

            public Spanned(string html)
            {
                var text = System.Text.RegularExpressions.Regex.Replace(html ?? string.Empty, "<br\\s*/?>", "\n", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                // Only <br> becomes a line break here and every other tag is dropped, so
                // paragraphs and list items run together, and no styling spans are kept, unlike
                // Android's Html.
                _text = System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Replace(text, "<[^>]+>", string.Empty));
            }

            public override string ToString() => _text;
        }
    }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }
}

namespace Android.Widget
{
    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context)
        {
        }

        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        /// <summary>
        /// defStyleRes is dropped here, whereas Android applies that style resource.
        /// </summary>
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr)
        {
        }

        protected LinearLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }

            public GravityFlags Gravity { get; set; }

            public float Weight { get; set; }
        }
    }

    public class TextView : View
    {
        private string _text = string.Empty;

        public TextView(Context context) : base(context)
        {
        }

        public TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public string Text
        {
            get => _text;
            set
            {
                var text = value ?? string.Empty;
                // Setting the same text raises no TextChanged here, while Android's setText
                // notifies its text watchers on every call.
                if (text == _text)
                {
                    return;
                }

                _text = text;
                TextChanged?.Invoke(this, new TextChangedEventArgs(text));
            }
        }

        public InputTypes InputType { get; set; }

        public Color HintTextColor { get; private set; }

        public Typeface Typeface { get; private set; }

        public GravityFlags Gravity { get; set; }

        public float TextSize { get; set; }

        public int TextAppearance { get; private set; }

        public bool SelectAllOnFocus { get; private set; }

        public event EventHandler<TextChangedEventArgs> TextChanged;

        public void SetText(ISpanned text, BufferType type)
        {
            Text = text?.ToString();
        }

        public void SetHintTextColor(Color color)
        {
            HintTextColor = color;
        }

        public void SetTypeface(Typeface typeface, TypefaceStyle style)
        {
            // The style argument is ignored here; Android applies it, faking bold or italic when
            // the typeface lacks them.
            Typeface = typeface;
        }

        public void SetTextAppearance(int resId)
        {
            // Only the resource id is kept here; Android copies the style's text color, size and
            // typeface onto the view.
            TextAppearance = resId;
        }

        public void SetSelectAllOnFocus(bool selectAllOnFocus)
        {
            SelectAllOnFocus = selectAllOnFocus;
        }

        /// <summary>The keyboard's action key (Done, Next...) pressed in this field.</summary>
        public virtual void OnEditorAction(ImeAction actionCode)
        {
        }

        public virtual bool OnKeyPreIme(Keycode keyCode, KeyEvent e) => false;

        public enum BufferType
        {
            Normal = 0,
            Spannable = 1,
            Editable = 2
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context)
        {
        }

        public EditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public EditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}

namespace Android.Widget
{
    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public RelativeLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected RelativeLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height)
            {
            }
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context)
        {
        }

        public ScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public void ScrollTo(int x, int y)
        {
            // No clamping here: negative or too-large offsets are kept as given, while Android's
            // ScrollView holds them inside its child's extent.
            ScrollX = x;
            ScrollY = y;
        }

        public void SmoothScrollBy(int dx, int dy) => ScrollTo(ScrollX + dx, ScrollY + dy);
    }

    public class HorizontalScrollView : FrameLayout
    {
        public HorizontalScrollView(Context context) : base(context)
        {
        }

        public HorizontalScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected HorizontalScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        /// <summary>
        /// Does nothing here, unlike Android, which scrolls by the given amount, and unlike this
        /// file's ScrollView, whose SmoothScrollBy moves at once.
        /// </summary>
        public void SmoothScrollBy(int dx, int dy)
        {
        }

        public void ScrollTo(int x, int y)
        {
            ScrollX = x;
            ScrollY = y;
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context)
        {
        }

        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ImageView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected ImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Drawable Drawable { get; private set; }

        public void SetImageResource(int resId) => Drawable = Android.Support.V4.Content.ContextCompat.GetDrawable(Context, resId);

        public void SetImageBitmap(Bitmap bitmap) => Drawable = bitmap == null ? null : new BitmapDrawable(bitmap);

        public virtual void SetImageDrawable(Drawable drawable) => Drawable = drawable;
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context)
        {
        }

        public Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public class CompoundButton : Button
    {
        private bool _checked;
        private IOnCheckedChangeListener _listener;

        public CompoundButton(Context context) : base(context)
        {
        }

        public CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CompoundButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected CompoundButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public interface IOnCheckedChangeListener
        {
            void OnCheckedChanged(CompoundButton buttonView, bool isChecked);
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;

        public bool Checked
        {
            get => _checked;
            set
            {
                if (_checked == value)
                {
                    return;
                }

                _checked = value;
                _listener?.OnCheckedChanged(this, value);
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
            }
        }

        public virtual void SetOnCheckedChangeListener(IOnCheckedChangeListener listener)
        {
            _listener = listener;
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // Any Up while enabled toggles here, wherever it lands; Android toggles through a
            // click, which needs the touch to end inside the view.
            if (e.Action == MotionEventActions.Up && Enabled)
            {
                Checked = !Checked;
            }

            return base.OnTouchEvent(e);
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context)
        {
        }

        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public CheckBox(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        protected CheckBox(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public class CalendarView : FrameLayout
    {
        public CalendarView(Context context) : base(context)
        {
        }

        public CalendarView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected CalendarView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public class DateChangeEventArgs : EventArgs
        {
            public DateChangeEventArgs(int year, int month, int dayOfMonth)
            {
                Year = year;
                Month = month;
                DayOfMonth = dayOfMonth;
            }

            public int Year { get; }

            /// <summary>0-based, as on Android.</summary>
            public int Month { get; }

            public int DayOfMonth { get; }
        }

        public event EventHandler<DateChangeEventArgs> DateChange;

        /// <summary>The selected date in milliseconds since 1970 (UTC).</summary>
        public long Date { get; set; } = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        /// <summary>
        /// MinDate and MaxDate default to 0 here, where Android's range runs from 1900 to 2100, and
        /// nothing here keeps Date inside them.
        /// </summary>
        public long MinDate { get; set; }

        public long MaxDate { get; set; }

        public void SetDate(long date, bool animate, bool center)
        {
            Date = date;
        }
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    /// <summary>Toasts shown are kept in Toast.Shown.</summary>
    public class Toast : Java.Lang.Object
    {
        public static readonly List<string> Shown = new List<string>();

        private Toast(string text, ToastLength duration)
        {
            Text = text;
            Duration = duration;
        }

        public string Text { get; }

        public ToastLength Duration { get; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text, duration);

        public void Show()
        {
            lock (Shown)
            {
                Shown.Add(Text);
            }
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction
    {
        None = 1,
        Go = 2,
        Search = 3,
        Send = 4,
        Next = 5,
        Done = 6
    }
}

namespace Android.Graphics
{
    public enum TypefaceStyle
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        BoldItalic = 3
    }

    /// <summary>A font by its asset path (no font is loaded: nothing draws).</summary>
    public class Typeface : Java.Lang.Object
    {
        private Typeface(string path)
        {
            AssetPath = path;
        }

        public string AssetPath { get; }

        /// <summary>
        /// No asset is opened, so a missing font path gives no error here, while Android throws
        /// when the asset cannot be found.
        /// </summary>
        public static Typeface CreateFromAsset(Android.Content.Res.AssetManager mgr, string path) => new Typeface(path);
    }
}
