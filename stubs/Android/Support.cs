// Stand-in for the Android Support libraries (Android.Support.V4.*) as called by the Android part.
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        public static int GetColor(Context context, int id)
        {
            return context.Resources.GetColor(id);
        }

        public static Drawable GetDrawable(Context context, int id)
        {
            // The context is ignored and the id is never looked up, so any id gives a Drawable.
            // The support library loads the resource and throws Resources.NotFoundException for an
            // unknown id.
            return new Drawable(id);
        }
    }
}

namespace Android.Support.V4.App
{
    public static class NotificationCompat
    {
        public class Style : Java.Lang.Object
        {
            internal virtual void Apply(Notification notification)
            {
            }
        }

        public class BigTextStyle : Style
        {
            private string _bigText;
            private string _title;

            public BigTextStyle BigText(string text)
            {
                _bigText = text;
                return this;
            }

            public BigTextStyle SetBigContentTitle(string title)
            {
                _title = title;
                return this;
            }

            internal override void Apply(Notification notification)
            {
                notification.BigText = _bigText;
                // The big title overwrites ContentTitle itself, whereas Android shows it only in
                // the expanded view.
                notification.ContentTitle = _title ?? notification.ContentTitle;
            }
        }

        public class Builder : Java.Lang.Object
        {
            private readonly Notification _notification = new Notification();
            private Style _style;

            public Builder(Context context, string channelId)
            {
                _notification.ChannelId = channelId;
            }

            public Builder SetSmallIcon(int icon)
            {
                _notification.SmallIcon = icon;
                return this;
            }

            public Builder SetContentTitle(string title)
            {
                _notification.ContentTitle = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                _notification.ContentText = text;
                return this;
            }

            public Builder SetAutoCancel(bool autoCancel)
            {
                _notification.AutoCancel = autoCancel;
                return this;
            }

            public Builder SetWhen(long when)
            {
                _notification.When = when;
                return this;
            }

            public Builder SetStyle(Style style)
            {
                _style = style;
                return this;
            }

            public Builder SetContentIntent(PendingIntent intent)
            {
                _notification.ContentIntent = intent;
                return this;
            }

            public Builder SetVibrate(long[] pattern)
            {
                _notification.Vibrate = pattern;
                return this;
            }

            public Builder SetSound(Android.Net.Uri sound)
            {
                _notification.Sound = sound;
                return this;
            }

            public Notification Build()
            {
                _style?.Apply(_notification);
                // Every call returns the same Notification object, so later setters change
                // notifications already built, whereas the support builder creates a new one.
                return _notification;
            }
        }
    }
}
