/*
 * Shows or hides the soft keyboard for a view through the system input method service; a null view
 * is ignored.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Views.InputMethods;

namespace EvbeNex.Droid.Helpers
{
    public static class KeyboardHelper
    {
        public static void HideKeyboard(View view)
        {
            if (view == null) return;

            var inputManager = (InputMethodManager)Application.Context.GetSystemService(Context.InputMethodService);
            // Hiding goes through the view's window token, so it only has an effect while the view
            // is attached to a window.
            inputManager.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
        }

        public static void ShowKeyboard(View view)
        {
            if (view == null) return;

            var inputManager = (InputMethodManager)Application.Context.GetSystemService(Context.InputMethodService);
            // The direct show request and the toggle below both use the forced flag.
            inputManager.ShowSoftInput(view, ShowFlags.Forced);
            inputManager.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.ImplicitOnly);
        }
    }
}
