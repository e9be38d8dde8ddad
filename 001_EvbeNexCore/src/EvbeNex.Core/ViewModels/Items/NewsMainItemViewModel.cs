/*
 * One topic block on the news main screen. It shows the topic name in upper case and at most five
 * of the topic's news items, and its More command opens the full list for the topic. Tapping the
 * block itself does nothing.
 */
using System.Linq;
using System.Collections.ObjectModel;
using MvvmCross.ViewModels;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Shared.Models;
using EvbeNex.Core.ViewModels.NewsCore;

namespace EvbeNex.Core.ViewModels.Items
{
    public class NewsMainItemViewModel : BaseItemViewModel
    {
        #region Properties

        private INewsService _newsService;
        private NewsTopic _newsTopic;
        private ObservableCollection<NewsItemViewModel> _newsItemViewModels;
        private bool _isLargeColumn;

        #endregion Properties

        #region Functions

        public NewsMainItemViewModel(INewsService newsService, NewsTopic newsTopic)
        {
            _newsService = newsService;
            _newsTopic = newsTopic;

            // Select followed by Take(5) is lazy, so only the first five records are wrapped. A
            // topic with fewer than five shows all of them, and newsTopic.News must not be null.
            NewsItemViewModels = new ObservableCollection<NewsItemViewModel>
                (
                    newsTopic.News.Select(
                                          topic => new NewsItemViewModel(topic)
                                          ).Take(5)
                );

            MoreCommand = new MvxCommand(OnMoreCommand);

            IsLargeColumn = true;
        }

        public MvxCommand MoreCommand { get; private set; }

        public string More => Strings["SeeMore"];

        /// <summary>
        /// ToUpper uses the current culture.
        /// </summary>
        public string TopicName => _newsTopic.Name.ToUpper();

        public ObservableCollection<NewsItemViewModel> NewsItemViewModels
        {
            get => _newsItemViewModels;
            set => SetProperty(ref _newsItemViewModels, value);
        }

        public bool IsLargeColumn
        {
            get => _isLargeColumn;
            set
            {
                _isLargeColumn = value;
                RaisePropertyChanged(() => IsLargeColumn);
            }
        }

        /// <summary>
        /// Passes the whole topic, not just the items shown in this block.
        /// </summary>
        protected void OnMoreCommand() => NavigationService.Navigate<NewsListViewModel, NewsTopic>(_newsTopic);

        protected override void OnItemClick()
        {
        }

        #endregion Functions
    }
}
