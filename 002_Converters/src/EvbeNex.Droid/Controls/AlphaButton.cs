/*
 * Gives a Button press feedback by dimming it to half opacity while a touch is held and restoring
 * full opacity on release or cancel. It also lets an image be set as its background and resizes
 * its width to match. Touch handling always falls through to the base Button, so clicks still
 * fire.
 */
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace EvbeNex.Droid.Controls
{
    public class AlphaButton:Button
    {
        public AlphaButton(Context context):base(context)
        {
        }

        public AlphaButton(Context context,IAttributeSet attrs):base(context,attrs)
        {
        }

        public Drawable Icon
        {
            set
            {
                Background = value;
                // Width changes only when layout parameters already exist; a null icon resets the
                // width to wrap-content so a text-only button sizes to its content.
                if (value != null && LayoutParameters != null)
                {
                    int size=(int)Application.Context.Resources.GetDimension(Resource.Dimension.button_size_medium_40dp);
                    LayoutParameters.Width = size;
                }
                else if (LayoutParameters != null)
                {
                    LayoutParameters.Width=ViewGroup.LayoutParams.WrapContent;
                }
            }
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // Only clickable, enabled buttons fade, and move events leave alpha as it is.
            if((Clickable)&&(Enabled))
                switch (e.Action)
                {
                    case MotionEventActions.Down:
                        {
                            Alpha = 0.5f;
                            break;
                        }
                    case MotionEventActions.Up:
                    case MotionEventActions.Cancel:
                        {
                            Alpha = 1;
                            break;
                        }
                }
            return base.OnTouchEvent(e);
        }
    }
}
