/*
 * Event arguments that carry no data beyond a plain EventArgs.
 */
using System;

namespace EvbeNex.Droid.Controls
{
    public class ScreenChangedEventArgs : EventArgs
    {
    }
}
