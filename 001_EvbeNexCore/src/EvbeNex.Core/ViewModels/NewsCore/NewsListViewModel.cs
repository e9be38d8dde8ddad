/*
 * Shows a paged list of a topic's news. Prepare takes the topic from the DataModel cache, or else
 * the passed argument, and shows up to one page of cached items. If fewer than a page were cached,
 * it fetches the rest on a background task. _newsIndex counts the items consumed so far and is
 * also the offset for the next service request. Scrolling to the bottom appends the next page,
 * first from the cache and topped up from the service, otherwise straight from the service.
 * Refresh reloads the first page and replaces the topic's stored news.
 */
using EvbeNex.Core.Customs;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace EvbeNex.Core.ViewModels.NewsCore
{
	public class NewsListViewModel : ChildDetailViewModel<NewsTopic>
	{
		private INewsService _newsService;
		private NewsTopic _newsTopic;

		/// <summary>
		/// This is the number of the topic's items already consumed, and it is used as the service
		/// offset for the next request.
		/// </summary>
		private int _newsIndex;

		private ObservableCollection<NewsItemViewModel> _newsItemViewModels;

		public ObservableCollection<NewsItemViewModel> NewsItemViewModels
		{
			get { return _newsItemViewModels; }
			set
			{
				_newsItemViewModels = value;
				RaisePropertyChanged(() => NewsItemViewModels);
			}
		}

		public MvxLockedButtonCommand RefreshCommand { get; private set; }

		public MvxLockedButtonCommand ScrollToBottomCommand { get; private set; }

		public NewsListViewModel(INewsService newsService)
		{
			_newsService = newsService;
			RefreshCommand = new MvxLockedButtonCommand(OnRefreshCommand);
			ScrollToBottomCommand = new MvxLockedButtonCommand(OnScrollToBottomCommand);
		}

		protected override void UnRegisterEvent() { }

		private bool _isRefreshing;

		/// <summary>
		/// Held only by OnScrollToBottomCommand, so overlapping bottom-of-list events load one
		/// after another.
		/// </summary>
		private readonly SemaphoreSlim _lock = new SemaphoreSlim(1);
		public bool IsRefreshing
		{
			get => _isRefreshing;
			set
			{
				_isRefreshing = value;
				RaisePropertyChanged(() => IsRefreshing);
			}
		}

		private string _contentUrl;

		public string ContentUrl
		{
			get => _contentUrl;
			set
			{
				_contentUrl = value;
				RaisePropertyChanged(() => ContentUrl);
			}
		}

		/// <summary>
		/// Resets paging: _newsIndex becomes the size of the first page returned, and the list is
		/// rebuilt from that page alone.
		/// </summary>
		private async void OnRefreshCommand()
		{
			IsRefreshing = true;

			var newsDtos = await _newsService.GetNewsByTopic(_newsTopic.Id, 0, ConstVariables.NumberOfNewsItemsPerLoad);

			_newsIndex = newsDtos.Count;

			_newsTopic.News = newsDtos;

			NewsItemViewModels = new ObservableCollection<NewsItemViewModel>(newsDtos.Select(news => new NewsItemViewModel(news)));
			IsRefreshing = false;
		}

		private async void OnScrollToBottomCommand()
		{
			await _lock.WaitAsync();
			try
			{
				//Always Get 10 News until exhausted
				if (_newsIndex % ConstVariables.NumberOfNewsItemsPerLoad != 0)
				{
					// A short final page leaves _newsIndex off a multiple of the page size, e.g.
					// 23 with a page of 10. That marks the topic as exhausted, so further scrolls
					// do nothing.
					return;
				}

				var displayNewsItems = new List<News>();

				//If News Topic cache still holds items not displayed yet
				if (_newsTopic.News != null && _newsTopic.News.Count > _newsIndex)
				{
					// Takes the next cached slice starting at _newsIndex.
					var nextItems = _newsTopic.NewsFromIndex(_newsIndex, ConstVariables.NumberOfNewsItemsPerLoad);
					_newsIndex += nextItems.Count;

					//Api not return exactly 10 items
					if (_newsIndex % ConstVariables.NumberOfNewsItemsPerLoad != 0)
					{
						// For example, with a page of 10 and _newsIndex at 20, a cache of 27
						// yields 7 items and moves _newsIndex to 27. Then lack = 10 - 7 = 3, so 3
						// more are requested from offset 27 to complete the page.
						var lack = ConstVariables.NumberOfNewsItemsPerLoad - _newsIndex % ConstVariables.NumberOfNewsItemsPerLoad;
						var appended = await _newsService.GetNewsByTopic(_newsTopic.Id, _newsIndex, lack);
						if (appended != null && appended.Any())
						{
							_newsIndex += appended.Count;
							nextItems.AddRange(appended);
						}

					}

					displayNewsItems = nextItems;

				}
				else
				{
					//_newsTopic have been on final 10 News, need call server
					var newsDtos = await _newsService.GetNewsByTopic(_newsTopic.Id, _newsIndex, ConstVariables.NumberOfNewsItemsPerLoad);
					// A null or empty reply leaves _newsIndex unchanged and appends nothing.
					if (newsDtos != null && newsDtos.Any())
					{
						_newsIndex += newsDtos.Count;
						_newsTopic.AddNews(newsDtos);
						displayNewsItems = newsDtos;
					}
				}

				var items = displayNewsItems.Select(news => new NewsItemViewModel(news));
				// Assigns a new collection instead of adding items, so the view gets a single
				// property change that replaces the list.
				NewsItemViewModels = new ObservableCollection<NewsItemViewModel>((NewsItemViewModels ?? new ObservableCollection<NewsItemViewModel>()).Concat(items));
			}
			finally
			{
				_lock.Release();
			}
		}

		public override void Prepare(NewsTopic newsTopic)
		{
			_newsTopic = DataModel.GetNewsTopicById(newsTopic.Id) ?? newsTopic;
			if (_newsTopic != null)
			{
				if (_newsTopic.News != null)
				{
					var cachedNews = _newsTopic.NewsFromIndex(0, ConstVariables.NumberOfNewsItemsPerLoad);
					_newsIndex = cachedNews.Count;

					NewsItemViewModels = new ObservableCollection<NewsItemViewModel>(cachedNews.Select(news => new NewsItemViewModel(news)));
				}

			}

			// This also covers an empty cache. For example, 4 cached items lead to a request for 6
			// starting at offset 4.
			if (_newsIndex < ConstVariables.NumberOfNewsItemsPerLoad)
			{
				try
				{
					// Prepare returns without waiting for this. When the reply arrives, the items
					// are stored on the topic and appended to NewsItemViewModels from the
					// background task.
					Task.Factory.StartNew(async () =>
					{
						var newsDtos = await _newsService.GetNewsByTopic(_newsTopic.Id, _newsIndex, ConstVariables.NumberOfNewsItemsPerLoad - _newsIndex);
						if (newsDtos != null)
						{
							_newsTopic.AddNews(newsDtos);
							_newsIndex += newsDtos.Count;

							var items = new ObservableCollection<NewsItemViewModel>(newsDtos.Select(news => new NewsItemViewModel(news)));
							NewsItemViewModels = new ObservableCollection<NewsItemViewModel>((NewsItemViewModels ?? new ObservableCollection<NewsItemViewModel>()).Concat(items));
						}
					});
				}
				catch (AggregateException)
				{
				}
			}
		}

		public override void OnActive()
		{
			base.OnActive();
			// Renames the header to the uppercased topic name only when the back stack holds
			// exactly one entry.
			if (MasterViewModel.Instance.BackObjectList.Any() && MasterViewModel.Instance.BackObjectList.Count == 1)
			{
				MasterViewModel.Instance.UpdateTitle(_newsTopic.Name.ToUpper(), false);
			}
		}
	}
}
