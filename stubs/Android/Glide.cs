// Stand-in for Glide / GlideX (Bumptech.Glide): loads an image from a url into an ImageView (in the background), as a GlideBitmapDrawable.
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using Com.Bumptech.Glide.Load.Resource.Bitmap;

namespace Bumptech.Glide
{
    public class Glide : Java.Lang.Object
    {
        public static RequestManager With(Context context) => new RequestManager();
    }

    public class RequestManager : Java.Lang.Object
    {
        public RequestBuilder Load(string url) => new RequestBuilder(url);
    }

    public class RequestBuilder : Java.Lang.Object
    {
        private static readonly HttpClient Http = new HttpClient();
        private readonly string _url;

        internal RequestBuilder(string url)
        {
            _url = url;
        }

        /// <summary>Downloads the image and shows it; a failed download leaves the view as it was.</summary>
        public Task Into(ImageView view)
        {
            return Task.Run(async () =>
            {
                try
                {
                    var bytes = await Http.GetByteArrayAsync(Android.Device.Resolve(_url));
                    var bitmap = BitmapFactory.DecodeByteArray(bytes, 0, bytes.Length);
                    if (bitmap != null)
                    {
                        view.SetImageDrawable(new GlideBitmapDrawable(bitmap));
                    }
                }
                catch (Exception)
                {
                }
            });
        }
    }
}

namespace Com.Bumptech.Glide.Load.Resource.Bitmap
{
    public class GlideBitmapDrawable : Android.Graphics.Drawables.BitmapDrawable
    {
        public GlideBitmapDrawable(Android.Graphics.Bitmap bitmap) : base(bitmap)
        {
        }
    }
}
