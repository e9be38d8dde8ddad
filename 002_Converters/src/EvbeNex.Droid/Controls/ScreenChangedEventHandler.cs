/*
 * Delegate for screen-change events; Preserve keeps the linker from removing it.
 */
using Android.Runtime;

namespace EvbeNex.Droid.Controls
{
    [Preserve]
    public delegate void ScreenChangedEventHandler(object sender, ScreenChangedEventArgs e);
}
