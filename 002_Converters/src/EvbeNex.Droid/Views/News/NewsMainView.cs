/*
 * Shows a bound list of news items and a grid of warning items, each with its own row template,
 * filled from NewsMainViewModel collections through an MvvmCross binding set. InitView looks up
 * the widgets and must run before CreateBinding, which binds to the adapters and grid stored in
 * those fields. Loading waits for layout: the view registers as a global layout listener and fires
 * the bound LoadDataCommand once, at the first layout pass where the root view has a nonzero
 * height. A nested adapter sizes each news row's inner grid from that item's own data.
 */
using Android.App;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using Android.Content;
using Android.Views;
using Android.Widget;
using EvbeNex.Core.ViewModels.Analytics;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Core.ViewModels.NewsCore;
using EvbeNex.Droid.Controls;
using EvbeNex.Droid.Helpers;
using EvbeNex.Droid.Views.Base;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using System.Windows.Input;
using EvbeNex.Core.ViewModels;

namespace EvbeNex.Droid.Views.News
{
    public class NewsMainView : DetailView, ViewTreeObserver.IOnGlobalLayoutListener
    {
        private MvxListView _lstEvbeNexNews;
        private CustomMvxGridView _warningGridView;
        private ScrollView _scrollView;
        private View _view;

        /// <summary>
        /// Resolved when the view object is constructed, so the analytics service must already be
        /// registered in the IoC container by then.
        /// </summary>
        private IAnalyticsService _analyticsService = Mvx.IoCProvider.Resolve<IAnalyticsService>();

        protected override int LayoutId => Resource.Layout.NewsMainView;

        public override void OnResume()
        {
            base.OnResume();
            _analyticsService.LogEvent("screen_display", "ScreenName", "Android NewsMainView");
        }

        protected override void InitView(View view)
        {
            _view = view;
            
            _lstEvbeNexNews = view.FindViewById<MvxListView>(Resource.Id.lstEvbeNexNews);
            var newsAdapter = new CustomListAdapter(Application.Context, (IMvxAndroidBindingContext)BindingContext);
            _lstEvbeNexNews.Adapter = newsAdapter;
            _lstEvbeNexNews.ItemTemplateId = Resource.Layout.NewsMainItemView;

            _warningGridView = view.FindViewById<CustomMvxGridView>(Resource.Id.warningGridView);
            _warningGridView.ItemTemplateId = Resource.Layout.NewsWarningItemView;
            _warningGridView.GridViewId = 1;

            _scrollView = view.FindViewById<ScrollView>(Resource.Id.scrollView);

            view.ViewTreeObserver.AddOnGlobalLayoutListener(this);
        }

        public ICommand LoadDataCommand { get; set; }
        protected override void CreateBinding()
        {
            var set = this.CreateBindingSet<NewsMainView, NewsMainViewModel>();
            set.Bind(_warningGridView.Adapter)
                .For(v => v.ItemsSource)
                .To(vm => vm.NewsWarningItemViewModels);
            
            set.Bind(this)
                .For(v => v.LoadDataCommand)
                .To(vm => vm.LoadDataCommand);

            // The column count tracks the number of warnings; for example, three warning items
            // give a ColumnAmount of 3.
            set.Bind(_warningGridView)
                .For(v => v.ColumnAmount)
                .To(vm => vm.NewsWarningItemViewModels.Count);

            set.Bind(_lstEvbeNexNews.Adapter)
                .For(v => v.ItemsSource)
                .To(vm => vm.NewsMainItemViewModels);

            set.Apply();
        }

        protected override void Dispose(bool disposing)
        {
            // Each field is set to null after disposal, so a second Dispose call skips views that
            // were already released.
            if (_lstEvbeNexNews != null)
            {
                _lstEvbeNexNews.Dispose();
                _lstEvbeNexNews = null;
            }
            if (_warningGridView != null)
            {
                _warningGridView.Dispose();
                _warningGridView = null;
            }
            if (_scrollView != null)
            {
                _scrollView.Dispose();
                _scrollView = null;
            }
            
            base.Dispose(disposing);
            System.GC.Collect();
        }

        public void OnGlobalLayout()
        {
            // Early layout passes can report a height of 0, so the listener stays registered until
            // a pass does not.
            if (_view.Height > 0)
            {
                // The listener is removed before the command runs, so later layouts caused by the
                // loaded data do not run it again.
                _view.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);

                this.LoadDataCommand?.Execute(null);
            }
        }

        public class CustomListAdapter : MvxAdapter
        {
            public CustomListAdapter(Context context, IMvxAndroidBindingContext bindingContext)
                : base(context, bindingContext)
            {
            }

            protected override View GetBindableView(View convertView, object source, ViewGroup parent, int templateId)
            {
                // This cast throws if a row source is not a NewsMainItemViewModel, so this adapter
                // only fits that collection.
                var item = (NewsMainItemViewModel) source;

                var view = base.GetBindableView(convertView, source, parent, templateId);

                // The row template must contain an EvbenexGridView with this id, or the next line
                // throws.
                var gridView = view.FindViewById<EvbenexGridView>(Resource.Id.warningGridView);
                gridView.CustomColumnWidth = DimensionHelper.NewsMainImageWidth;
                // The grid is sized from the item's own news count each time a row is bound or
                // recycled.
                gridView.Update(item.NewsItemViewModels.Count);

                return view;
            }
        }
    }
}
