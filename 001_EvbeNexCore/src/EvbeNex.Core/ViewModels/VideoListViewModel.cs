/*
 * Shows a paged list of video news items for the video topic that matches the current language.
 * Prepare finds that topic, fetching topics again when needed. It then shows the first page from
 * the cached news, and fetches the rest from the service in the background when the cache holds
 * less than a full page. Refresh reloads the first page and replaces the cache, and
 * scroll-to-bottom appends the next page. _videoIndex, the count of items shown, is shared by all
 * three paths. Each change assigns a new collection, so bindings are notified through
 * VideoItemViewModels.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvbeNex.Core.Customs;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models;

namespace EvbeNex.Core.ViewModels
{
	public class VideoListViewModel : ChildDetailViewModel
	{
		private readonly INewsService _newsService;
		/// <summary>
		/// Number of news items shown so far, which is also the offset for the next service
		/// request; when it is a multiple of the page size, the last page came back full.
		/// </summary>
		private int _videoIndex;
		private bool _isRefreshing;
		private string _contentUrl;
		private ObservableCollection<VideoItemViewModel> _videoItemViewModels;

		public bool IsRefreshing
		{
			get => _isRefreshing;
			set
			{
				_isRefreshing = value;
				RaisePropertyChanged(() => IsRefreshing);
			}
		}

		public string ContentUrl
		{
			get => _contentUrl;
			set
			{
				_contentUrl = value;
				RaisePropertyChanged(() => ContentUrl);
			}
		}

		public MvxLockedButtonCommand RefreshCommand { get; private set; }
		public MvxLockedButtonCommand ScrollToBottomCommand { get; private set; }

		public ObservableCollection<VideoItemViewModel> VideoItemViewModels
		{
			get => _videoItemViewModels;
			set
			{
				_videoItemViewModels = value;
				RaisePropertyChanged(() => VideoItemViewModels);
			}
		}

		/// <summary>
		/// Lets only one of Prepare's background top-up and the scroll-to-bottom load read and
		/// advance _videoIndex and the list at a time.
		/// </summary>
		private readonly SemaphoreSlim _lock = new SemaphoreSlim(1);

		public VideoListViewModel(INewsService newsService)
		{
			_newsService = newsService;

			RefreshCommand = new MvxLockedButtonCommand(OnRefreshCommand);
			ScrollToBottomCommand = new MvxLockedButtonCommand(OnScrollToBottomCommand);
		}

		public override async void Prepare()
		{
			// new Guid() is Guid.Empty, and it stays empty for any language other than the two
			// handled below.
			var topicId = new Guid();
			switch (DataModel.Language)
			{
                case LanguageType.Vietnamese:
					topicId = DbConstants.VIDEO_TOPIC_ID_VN;
					break;
                case LanguageType.English:
					topicId = DbConstants.VIDEO_TOPIC_ID_EN;
					break;
			}
			// Topics are fetched again when nothing is cached or when the cached topic's
			// LanguageId does not equal the id picked above.
			if(DataModel.VideoTopic == null || new Guid(DataModel.VideoTopic.LanguageId) != topicId)
			{
				MasterViewModel.Instance.ShowIndicator();
				var topLevel = await _newsService.GetAllTopicByLanguage(DataModel.Language.GetDisplayValue());
				if (topLevel != null)
				{
					DataModel.VideoTopic = topLevel.FirstOrDefault(topic => topic.Id == topicId);
				}
				MasterViewModel.Instance.HideIndicator();
			}
			VideoItemViewModels = new ObservableCollection<VideoItemViewModel>();
			if (DataModel.VideoTopic?.News != null)
			{
				var newsItems = DataModel.VideoTopic.NewsFromIndex(0, ConstVariables.NumberOfNewsItemsPerLoad);
				_videoIndex = newsItems.Count;
				VideoItemViewModels = new ObservableCollection<VideoItemViewModel>(newsItems.Select(news => new VideoItemViewModel(news)));
			}

			// Only tops up when fewer than a page were cached; for example, with a page size of 10
			// and 4 cached items, it requests 6 items starting at offset 4.
			if (DataModel.VideoTopic == null || !(_videoIndex < ConstVariables.NumberOfNewsItemsPerLoad)) return;

			try
			{
				// Any exception from this background load is swallowed, so the list keeps whatever
				// was shown from the cache.
				await Task.Run(async () =>
				{
					await _lock.WaitAsync();
					try
					{
						var newItemViewModels =
							await _newsService.GetNewsByTopic(DataModel.VideoTopic.Id, _videoIndex, ConstVariables.NumberOfNewsItemsPerLoad - _videoIndex);
						if (newItemViewModels != null)
						{
							DataModel.VideoTopic.AddNews(newItemViewModels);
							_videoIndex += newItemViewModels.Count;
							var newVideoViewModels =
								new ObservableCollection<VideoItemViewModel>(newItemViewModels.Select(news => new VideoItemViewModel(news)));
							VideoItemViewModels = new ObservableCollection<VideoItemViewModel>(VideoItemViewModels.Concat(newVideoViewModels));
						}
					}
					finally
					{
						_lock.Release();
					}
				});
			}
			catch (Exception)
			{
				// ignored
			}
		}

		/// <summary>
		/// Sets the cache to just the first page, so later scrolls load further pages from the
		/// service again.
		/// </summary>
		private async void OnRefreshCommand()
		{
			IsRefreshing = true;
			if (DataModel.VideoTopic != null)
			{
				var newsItems = await _newsService.GetNewsByTopic(DataModel.VideoTopic.Id, 0, ConstVariables.NumberOfNewsItemsPerLoad);
				if (newsItems != null)
				{
					_videoIndex = newsItems.Count;
					DataModel.VideoTopic.News = newsItems;
					VideoItemViewModels =
						new ObservableCollection<VideoItemViewModel>(newsItems.Select(news => new VideoItemViewModel(news)));
				}
			}
			IsRefreshing = false;
		}

		private async void OnScrollToBottomCommand()
		{
			await _lock.WaitAsync();
			try
			{
				// A count that is not a multiple of the page size means the last load was short,
				// and this is treated as the end of the list; a count of 0 still passes.
				if (_videoIndex % ConstVariables.NumberOfNewsItemsPerLoad != 0 || DataModel.VideoTopic == null)
				{
					return;
				}
				var displayNewsItems = new List<News>();
				// If the cache holds unseen items, the page is taken from the cache and any
				// shortfall is fetched. For example, with a count of 10 and 15 cached items, 5
				// come from the cache and 5 more are requested from offset 15. Those fetched items
				// are not added to the cache.
				if (DataModel.VideoTopic.News != null && DataModel.VideoTopic.News.Count > _videoIndex)
				{
					var nextItems = DataModel.VideoTopic.NewsFromIndex(_videoIndex, ConstVariables.NumberOfNewsItemsPerLoad);
					_videoIndex += nextItems.Count;
					if (_videoIndex % ConstVariables.NumberOfNewsItemsPerLoad != 0)
					{
						var lack = ConstVariables.NumberOfNewsItemsPerLoad - _videoIndex % ConstVariables.NumberOfNewsItemsPerLoad;
						var requestItems = await _newsService.GetNewsByTopic(DataModel.VideoTopic.Id, _videoIndex, lack);
						if (requestItems != null && requestItems.Any())
						{
							_videoIndex += requestItems.Count;
							nextItems.AddRange(requestItems);
						}
					}
					displayNewsItems = nextItems;
				}
				else
				{
					// If the cache is used up, a full page is requested and appended to the cache.
					var nextItems = await _newsService.GetNewsByTopic(DataModel.VideoTopic.Id, _videoIndex,
						ConstVariables.NumberOfNewsItemsPerLoad);
					if (nextItems != null && nextItems.Any())
					{
						_videoIndex += nextItems.Count;
						DataModel.VideoTopic.AddNews(nextItems);
						displayNewsItems = nextItems;
					}
				}

				var newNewsItems = displayNewsItems.Select(news => new VideoItemViewModel(news));
				// An empty result still replaces the collection, which raises a property change
				// with the same items.
				VideoItemViewModels = new ObservableCollection<VideoItemViewModel>(VideoItemViewModels.Concat(newNewsItems));
			}
			finally
			{
				_lock.Release();
			}
		}

		public override void OnActive()
		{
			base.OnActive();
			// Sets the header title to the localized video label and hides the action icons that
			// this screen does not use.
			MasterViewModel.Instance.Title = Strings[LanguageKey.EvbeNexVideo].ToUpper();
			MasterViewModel.Instance.IsAddVisitIconShown = false;
			MasterViewModel.Instance.IsUnreadAnswerIconShown = false;
			MasterViewModel.Instance.IsCartIconShown = false;
			MasterViewModel.Instance.IsAddCustomerIconShown = false;
		}

		/// <summary>
		/// Method is used for removing all events used in this ViewModel
		/// </summary>
		protected override void UnRegisterEvent()
		{
		}
	}
}
