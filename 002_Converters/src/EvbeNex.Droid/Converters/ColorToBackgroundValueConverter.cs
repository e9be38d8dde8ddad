/*
 * Maps a nullable visit report status to a rounded background: Rejected gives the red drawable,
 * Sent the yellow one and Approved the green one.
 */
using Android.App;
using Android.Graphics.Drawables;
using Android.Support.V4.Content;
using EvbeNex.Shared.Enums;
using MvvmCross.Converters;
using System;
using System.Globalization;

namespace EvbeNex.Droid.Converters
{
    public class ColorToBackgroundValueConverter : MvxValueConverter<VisitReportStatus?, Drawable>
    {
        protected override Drawable Convert(VisitReportStatus? value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null status and any status not listed in the switch both fall through to the gray
            // background below.
            if (value != null)
            {
                switch (value.Value)
                {
                    case VisitReportStatus.Rejected:
                        return GetDrawable(Resource.Drawable.xml_bg_round_red);

                    case VisitReportStatus.Sent:
                        return GetDrawable(Resource.Drawable.xml_bg_round_yellow);

                    case VisitReportStatus.Approved:
                        return GetDrawable(Resource.Drawable.xml_bg_round_green);
                }
            }

            return GetDrawable(Resource.Drawable.xml_bg_round_gray);
        }

        /// <summary>
        /// Loads the drawable through ContextCompat with the application context rather than the
        /// view's own context.
        /// </summary>
        private Drawable GetDrawable(int id)
        {
            return ContextCompat.GetDrawable(Application.Context, id);
        }
    }
}
