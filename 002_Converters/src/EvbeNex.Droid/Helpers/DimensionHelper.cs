/*
 * Holds layout measurements as static integers. Fixed z-order values rank the overlays, and
 * InitDimension reads pixel sizes once from dimension resources. Two conversions are computed on
 * demand through the application context. The resource-based sizes read as 0 until InitDimension
 * has run.
 */
using Android.App;
using Android.Content;

namespace EvbeNex.Droid.Helpers
{
    public static class DimensionHelper
    {
        /// <summary>
        /// Overlay z-order: toasts and the loading indicator share 500 and sit above partial-width
        /// popups at 400, which sit above full-width popups at 300.
        /// </summary>
        public static int ToastTextZIndex => 500;

        public static int LoadingIndicatorZIndex => 500;

        public static int PartialWidthPopupZIndex => 400;
        public static int FullWidthPopupZIndex => 300;

        public static bool HasInitAlready { get; private set; }

        public static int NewsWarningItemWidth { get; private set; }

        public static int NewsMainImageWidth { get; private set; }

        public static int ProductMainImageWidth { get; private set; }

        public static int LogoImgHeight { get; private set; }

        public static int LogoImgWidth { get; private set; }

        public static int ERPCodeItemHeight { get; private set; }

        public static int LayoutMargin { get; private set; }

        public static int DoubleLayoutMargin { get; private set; }

        public static int ReqDateItemHeight { get; private set; }

        public static int OrderItemHeight { get; private set; }

        /// <summary>
        /// GetDimensionPixelSize converts each resource to whole pixels for the current density, so
        /// these values need no further scaling for layout parameters.
        /// </summary>
        public static void InitDimension(Context context)
        {
            LogoImgHeight = context.Resources.GetDimensionPixelSize(Resource.Dimension.logo_img_height);
            LogoImgWidth = context.Resources.GetDimensionPixelSize(Resource.Dimension.logo_img_width);
            NewsWarningItemWidth = context.Resources.GetDimensionPixelSize(Resource.Dimension.news_warning_item_width);
            NewsMainImageWidth = context.Resources.GetDimensionPixelSize(Resource.Dimension.news_main_img_width);
            ProductMainImageWidth = context.Resources.GetDimensionPixelSize(Resource.Dimension.product_main_img_width);
            ERPCodeItemHeight = context.Resources.GetDimensionPixelSize(Resource.Dimension.erp_code_item_height);
            LayoutMargin = context.Resources.GetDimensionPixelSize(Resource.Dimension.single_layout_margin);
            DoubleLayoutMargin = context.Resources.GetDimensionPixelSize(Resource.Dimension.double_layout_margin);
            ReqDateItemHeight = context.Resources.GetDimensionPixelSize(Resource.Dimension.req_date_item_height);
            OrderItemHeight = context.Resources.GetDimensionPixelSize(Resource.Dimension.order_item_height);
            HasInitAlready = true;
        }

        /// <summary>
        /// Unlike the values set by InitDimension, this returns the unrounded pixel value as a
        /// float.
        /// </summary>
        public static float FromDimensionId(int dimenId)
        {
            return Application.Context.Resources.GetDimension(dimenId);
        }

        /// <summary>
        /// Multiplies by the display density without rounding, so 16 dp at density 2.625 gives 42.0
        /// pixels; ResolutionHelper.ToPixel rounds instead.
        /// </summary>
        public static float DpToPixels(float dp)
        {
            return dp * Application.Context.Resources.DisplayMetrics.Density;
        }
    }
}
