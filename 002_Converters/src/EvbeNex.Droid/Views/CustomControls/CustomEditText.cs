/*
 * An AppCompatEditText that selects all text on focus and picks a Roboto typeface from a style
 * attribute. It turns the Done action, the Back key and focus changes into events and commands.
 * The Back key and Done both clear focus. Clearing focus reaches OnFocusChanged, which hides the
 * soft keyboard when AutoHideKeyboardOnLoseFocus is set, then passes the new focus state to
 * FocusCommand. So for both exits the keyboard hides and FocusCommand receives false.
 */
using System;
using System.Windows.Input;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using EvbeNex.Droid.Helpers;
using Keycode = Android.Views.Keycode;

namespace EvbeNex.Droid.Controls
{
    public class CustomEditText : Android.Support.V7.Widget.AppCompatEditText
    {
        /// <summary>
        /// Values of attribute index 0 in the CustomTextView styleable, matched in the
        /// constructor's switch.
        /// </summary>
        private const int Regular = 0;
        private const int Bold = 1;
        private const int Italic = 2;
        private const int Light = 3;
        private const int Medium = 4;
        private const int Thin = 5;
        private Color _hintColor;

        /// <summary>
        /// Defaults to true when inflated from XML without the attribute. The context-only
        /// constructor leaves it false.
        /// </summary>
        public bool AutoHideKeyboardOnLoseFocus { get; set; }

        public Color HintColor
        {
            get => _hintColor;
            set
            {
                _hintColor = value;
                SetHintTextColor(value);
            }
        }

        /// <summary>
        /// Executed with a null parameter when the IME Done action fires.
        /// </summary>
        public ICommand DoneCommand { get; set; }
        /// <summary>
        /// Executed with a bool parameter: true on gaining focus, false on losing it.
        /// </summary>
        public ICommand FocusCommand { get; set; }

        public event EventHandler DoneClick;

        /// <summary>
        /// Code-created instances get no typeface change and no auto-hide.
        /// </summary>
        public CustomEditText(Context context) : base(context)
        {
            this.SetSelectAllOnFocus(true);
        }

        public CustomEditText(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Attribute index 0 of item_focus_changed controls auto-hide.
            var focusAttributes = context.ObtainStyledAttributes(attrs, Resource.Styleable.item_focus_changed);
            AutoHideKeyboardOnLoseFocus = focusAttributes.GetBoolean(0, true);
            this.SetSelectAllOnFocus(true);

            var textAttributes = context.ObtainStyledAttributes(attrs, Resource.Styleable.CustomTextView);
            // A missing attribute gives 0, which selects roboto-regular. Values outside 0–5 match
            // no case and keep the default typeface.
            var typeStyle = textAttributes.GetInteger(0, 0);
            switch (typeStyle)
            {
                case Regular:
                    SetTypeface(
                        Typeface.CreateFromAsset(context.Assets, "fonts/roboto-regular.ttf"), TypefaceStyle.Normal);
                    break;
                case Bold:
                    SetTypeface(
                        Typeface.CreateFromAsset(context.Assets, "fonts/roboto-bold.ttf"), TypefaceStyle.Normal);
                    break;
                case Italic:
                    SetTypeface(
                        Typeface.CreateFromAsset(context.Assets, "fonts/roboto-italic.ttf"), TypefaceStyle.Normal);
                    break;
                case Light:
                    SetTypeface(
                        Typeface.CreateFromAsset(context.Assets, "fonts/roboto-light.ttf"), TypefaceStyle.Normal);
                    break;
                case Medium:
                    SetTypeface(
                        Typeface.CreateFromAsset(context.Assets, "fonts/roboto-medium.ttf"), TypefaceStyle.Normal);
                    break;
                case Thin:
                    SetTypeface(
                        Typeface.CreateFromAsset(context.Assets, "fonts/roboto-thin.ttf"), TypefaceStyle.Normal);
                    break;
            }
        }

        /// <summary>
        /// Catches Back while the soft keyboard still has the key. Returning true consumes it, so
        /// the IME doesn't close by itself. Instead ClearFocus drives the keyboard hide through
        /// OnFocusChanged.
        /// </summary>
        public override bool OnKeyPreIme(Keycode keyCode, KeyEvent e)
        {
            if (e.KeyCode == Keycode.Back)
            {
                ClearFocus();
                return true;
            }

            return base.OnKeyPreIme(keyCode, e);
        }

        /// <summary>
        /// Focus is cleared before DoneClick and DoneCommand run, so their handlers already see the
        /// field unfocused. The base handler still runs afterwards for every action.
        /// </summary>
        public override void OnEditorAction(ImeAction actionCode)
        {
            if (actionCode == ImeAction.Done)
            {
                ClearFocus();
                // The event is raised with null event args.
                DoneClick?.Invoke(this, null);
                DoneCommand?.Execute(null);
            }

            base.OnEditorAction(actionCode);
        }

        /// <summary>
        /// Base runs first so the view's focus state is updated before the keyboard is hidden or
        /// the command runs.
        /// </summary>
        protected override void OnFocusChanged(bool gainFocus, [GeneratedEnum] FocusSearchDirection direction, Rect previouslyFocusedRect)
        {
            base.OnFocusChanged(gainFocus, direction, previouslyFocusedRect);

            if (!gainFocus)
            {
                if (AutoHideKeyboardOnLoseFocus)
                {
                    KeyboardHelper.HideKeyboard(this);
                }
            }

            FocusCommand?.Execute(gainFocus);
        }
    }
}
