/*
 * An image view whose ImageUrl setter starts a Glide load into the view itself; a null or empty
 * value is stored but loads nothing, so the image already shown stays.
 */
using Android.Content;
using Android.Util;
using Android.Widget;
using Bumptech.Glide;

namespace EvbeNex.Droid.Controls
{
    /// <summary>An image loaded by Glide from ImageUrl.</summary>
    public class GlideImageView : ImageView
    {
        private string _imageUrl;

        public GlideImageView(Context context) : base(context)
        {
        }

        public GlideImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public string ImageUrl
        {
            get => _imageUrl;
            set
            {
                _imageUrl = value;
                if (!string.IsNullOrEmpty(value))
                {
                    Glide.With(Context).Load(value).Into(this);
                }
            }
        }
    }
}
