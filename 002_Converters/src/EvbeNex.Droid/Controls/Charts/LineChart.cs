/*
 * An Android view that holds a ChartData value; its two constructors cover creation from code and
 * inflation from a layout.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using EvbeNex.Core.Models;

namespace EvbeNex.Droid.Controls.Charts
{
    /// <summary>The sales volume line chart: keeps its data (nothing draws here).</summary>
    public class LineChart : View
    {
        private ChartData _chartData;

        public LineChart(Context context) : base(context)
        {
        }

        public LineChart(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public ChartData ChartData
        {
            get => _chartData;
            // Setting it neither invalidates nor redraws the view.
            set => _chartData = value;
        }
    }
}
