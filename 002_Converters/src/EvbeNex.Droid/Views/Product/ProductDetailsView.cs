/*
 * Shows a product's details screen: a horizontal strip of up to three screen-wide product images
 * with three page indicators, an HTML description in a WebView, and a bottom bar. InitView looks
 * up and sizes these views and subscribes to the scroll view's state event. CreateBinding then
 * binds the view model's HTML, image count and click command to the three public properties. The
 * property setters write straight into the views cached by InitView, so they need InitView to have
 * run before any bound value arrives. Dispose unsubscribes the handler and releases the cached
 * views.
 */
using System.Windows.Input;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.Webkit;

using MvvmCross;
using MvvmCross.Commands;
using MvvmCross.Plugin.Visibility;
using MvvmCross.Binding.BindingContext;

using EvbeNex.Droid.Helpers;
using EvbeNex.Droid.Views.Base;
using EvbeNex.Core.ViewModels.Products;
using EvbeNex.Droid.Controls;

using System.Linq.Expressions;
using System;
using EvbeNex.Core.Helpers;

namespace EvbeNex.Droid.Views.Product
{
		public class ProductDetailsView : ChildDetailView
		{
				#region Properties

				protected override int LayoutId => Resource.Layout.ProductDetailView;

				private CustomHorizontalScrollView _imageScrollView;
				private ImageView _indicator1;
				private ImageView _indicator2;
				private ImageView _indicator3;
				private ImageView _productImage1;
				private ImageView _productImage2;
				private ImageView _productImage3;
				private WebView _webView;
				private LinearLayout _bottombar;

				private string _webViewContent;
				public string WebViewContent
				{
						get { return _webViewContent; }
						set
						{
								_webViewContent = value;
								// Reloads the WebView on every set, even when the value has not
								// changed.
								LoadHtmlString();
						}
				}

				/// <summary>
				/// Receives the zero-based image index computed in OnScrollStateChanged.
				/// </summary>
				public ICommand DetailImageClickCommand { get; set; }

				private int _productImagesQuantity;
				/// <summary>
				/// The property name is spelled exactly as it is bound in CreateBinding, so a
				/// rename must change both places.
				/// </summary>
				public int ProductImagesQuanity
				{
						get { return _productImagesQuantity; }
						set
						{
								_productImagesQuantity = value;
								SetVisibility4ImageLayouts(value);
						}
				}

				/// <summary>
				/// This method only hides views; nothing here sets a view back to Visible. Counts 0
				/// and 1 hide images 2 and 3 and all indicators, leaving image 1 as laid out. A
				/// count of 2 hides image 3 and indicator 3. Any other value (3 or more, or
				/// negative) matches no case and changes nothing.
				/// </summary>
				private void SetVisibility4ImageLayouts(int value)
				{
						switch (value)
						{
								case 0:
										{
												_productImage2.Visibility = ViewStates.Gone;
												_productImage3.Visibility = ViewStates.Gone;

												_indicator1.Visibility = ViewStates.Gone;
												_indicator2.Visibility = ViewStates.Gone;
												_indicator3.Visibility = ViewStates.Gone;
												break;
										}
								case 1:
										{
												_productImage2.Visibility = ViewStates.Gone;
												_productImage3.Visibility = ViewStates.Gone;

												_indicator1.Visibility = ViewStates.Gone;
												_indicator2.Visibility = ViewStates.Gone;
												_indicator3.Visibility = ViewStates.Gone;
												break;
										}
								case 2:
										{
												_productImage3.Visibility = ViewStates.Gone;

												_indicator3.Visibility = ViewStates.Gone;
												break;
										}
						}
				}

				#endregion Properties

				public override void OnResume()
				{
						base.OnResume();
						// Logs a show_screen analytics event on every resume, not only on first
						// display.
						_analyticsService.LogEvent("show_screen", "ScreenName", "Android ProductDetailsView");
				}

				#region Override methods

				protected override void InitView(View view)
				{         
						// Each image gets the full screen width, so one page of scrolling equals
						// one image. OnScrollStateChanged depends on the same width to turn
						// ScrollX into a page.
						int width = ResolutionHelper.Width;

						_bottombar = (LinearLayout)view.FindViewById(Resource.Id.v3_producttabbar);
						// Draws the bar above any sibling views that overlap it in the layout.
						_bottombar.BringToFront();
						_webView = (WebView)view.FindViewById(Resource.Id.v3_productdetail_web_view);
						// The loaded HTML runs with JavaScript disabled, and the WebView does not
						// use its cache.
						_webView.Settings.JavaScriptEnabled = false;
						_webView.Settings.CacheMode = Android.Webkit.CacheModes.NoCache;

						_productImage1 = (ImageView)view.FindViewById(Resource.Id.v3_productdetail_image_1);
						_productImage1.LayoutParameters.Width = width;
						_productImage2 = (ImageView)view.FindViewById(Resource.Id.v3_productdetail_image_2);
						_productImage2.LayoutParameters.Width = width;
						_productImage3 = (ImageView)view.FindViewById(Resource.Id.v3_productdetail_image_3);
						_productImage3.LayoutParameters.Width = width;

						_indicator1 = (ImageView)view.FindViewById(Resource.Id.v3_productdetail_indicator_1);
						// The initial drawables match the ScrollX == 0 case in
						// OnScrollStateChanged, so the indicators start out showing the first
						// page.
						_indicator1.SetImageResource(Resource.Drawable.v3_circle_and_empty_1);
						_indicator2 = (ImageView)view.FindViewById(Resource.Id.v3_productdetail_indicator_2);
						_indicator2.SetImageResource(Resource.Drawable.v3_circle_and_empty_2);
						_indicator3 = (ImageView)view.FindViewById(Resource.Id.v3_productdetail_indicator_3);
						_indicator3.SetImageResource(Resource.Drawable.v3_circle_and_empty_2);

						_imageScrollView = (CustomHorizontalScrollView)view.FindViewById(Resource.Id.v3_productdetail_image_horizontalScrollView);
						// Subscribed here and removed in Dispose before the scroll view is
						// released.
						_imageScrollView.ScrollStateChanged += OnScrollStateChanged;
				}

				private void OnScrollStateChanged(bool isClicked)
				{
						if (isClicked)
						{
								// Integer division maps the scroll offset to an image index. For
								// example, with a width of 1080, a ScrollX of 1080 or 1500 gives 1
								// and a ScrollX of 500 gives 0.
								int index = _imageScrollView.ScrollX / ResolutionHelper.Width;
								DetailImageClickCommand?.Execute(index);
						}
						else
						{
								// Indicators change only when ScrollX exactly equals 0, Width or 2
								// × Width. Any other resting offset, such as 540 with a width of
								// 1080, leaves the indicators as they were.
								if (_imageScrollView.ScrollX == 0)
								{
										_indicator1.SetImageResource(Resource.Drawable.v3_circle_and_empty_1);
										_indicator2.SetImageResource(Resource.Drawable.v3_circle_and_empty_2);
										_indicator3.SetImageResource(Resource.Drawable.v3_circle_and_empty_2);

								}
								else if (_imageScrollView.ScrollX == ResolutionHelper.Width)
								{
										_indicator1.SetImageResource(Resource.Drawable.v3_circle_and_empty_2);
										_indicator2.SetImageResource(Resource.Drawable.v3_circle_and_empty_1);
										_indicator3.SetImageResource(Resource.Drawable.v3_circle_and_empty_2);

								}
								else if (_imageScrollView.ScrollX == (ResolutionHelper.Width * 2))
								{
										_indicator1.SetImageResource(Resource.Drawable.v3_circle_and_empty_2);
										_indicator2.SetImageResource(Resource.Drawable.v3_circle_and_empty_2);
										_indicator3.SetImageResource(Resource.Drawable.v3_circle_and_empty_1);
								}
						}
				}

				private void LoadHtmlString()
				{
						// Loads the bound HTML as UTF-8 text/html with a null base URL and a null
						// history URL; this needs _webView to have been set in InitView.
						_webView.LoadDataWithBaseURL(null, WebViewContent, "text/html", "UTF-8", null);
				}

				protected override void CreateBinding()
				{
						// Each Bind targets a public property of this view, so the property
						// setters run whenever the view model values change.
						var set = this.CreateBindingSet<ProductDetailsView, ProductDetailsViewModel>();

						set.Bind(this)
										.For(v => v.WebViewContent)
										.To(vm => vm.ProductDetail);

						set.Bind(this)
										.For(v => v.ProductImagesQuanity)
										.To(vm => vm.ProductImagesQuantity);

						set.Bind(this)
								  .For(v => v.DetailImageClickCommand)
								  .To(vm => vm.DetailImageClickCommand);
						set.Apply();
				}

				/// <summary>
				/// Releases each cached view whatever the value of disposing is, then nulls its
				/// field so a later call skips it.
				/// </summary>
				protected override void Dispose(bool disposing)
				{
						if (_bottombar != null)
						{
								_bottombar.Dispose();
								_bottombar = null;
						}
						if (_webView != null)
						{
								_webView.Dispose();
								_webView = null;
						}
						if (_imageScrollView != null)
						{
								// The handler is detached before the scroll view is disposed, so
								// the event no longer references this view.
								_imageScrollView.ScrollStateChanged -= OnScrollStateChanged;
								_imageScrollView.Dispose();
								_imageScrollView = null;
						}
						if (_webView != null)
						{
								_webView.Dispose();
								_webView = null;
						}
						if (_webView != null)
						{
								_webView.Dispose();
								_webView = null;
						}
						if (_indicator1 != null)
						{
								_indicator1.Dispose();
								_indicator1 = null;
						}
						if (_indicator2 != null)
						{
								_indicator2.Dispose();
								_indicator2 = null;
						}
						if (_indicator3 != null)
						{
								_indicator3.Dispose();
								_indicator3 = null;
						}
						if (_productImage1 != null)
						{
								_productImage1.Dispose();
								_productImage1 = null;
						}
						if (_productImage2 != null)
						{
								_productImage2.Dispose();
								_productImage2 = null;
						}
						if (_productImage3 != null)
						{
								_productImage3.Dispose();
								_productImage3 = null;
						}

						base.Dispose(disposing);
						// Forces a full garbage collection after the base class has finished
						// disposing.
						GC.Collect();
				}

				#endregion Override methods
		}
}
