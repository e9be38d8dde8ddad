/*
 * Card for one guidance topic that previews at most five of its guidances and lets the user open
 * the full topic list. The preview collection drives ColumnAmount, so the layout's column count
 * follows the number of previewed items, and SeeMoreCommand passes the whole topic to
 * TutorialListViewModel.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Collections.ObjectModel;
using EvbeNex.Core.Helpers;
using EvbeNex.Core.Services.Implement;
using EvbeNex.Core.Services.Inteface;
using EvbeNex.Core.ViewModels.Support;
using EvbeNex.Shared;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models;
using MvvmCross.Commands;
using MvvmCross.Plugin.File;
using Newtonsoft.Json;
using Plugin.Share;
using Plugin.Share.Abstractions;

namespace EvbeNex.Core.ViewModels.Items
{
    public class TutorialMainItemViewModel : BaseItemViewModel
    {
        private readonly GuidanceTopic _guidanceTopic;

        public TutorialMainItemViewModel(GuidanceTopic guidanceTopic)
        {
            SeeMoreCommand = new MvxCommand(OnSeeMoreCommand);

            _guidanceTopic = guidanceTopic;

            if (guidanceTopic != null && guidanceTopic.Guidances != null)
            {
                // Keeps the first five guidances in their given order: 8 guidances give 5 items
                // and ColumnAmount 5, while 3 give 3. With no topic or no guidance list the
                // collection stays null and ColumnAmount stays 0.
                TutorialItemViewModels = new ObservableCollection<TutorialItemViewModel>(guidanceTopic.Guidances.Select(product => new TutorialItemViewModel(product, null)).Take(5).ToList());
            }
            IsLargeColumn = true;
        }
        public MvxCommand SeeMoreCommand { get; private set; }

        public string SeeMore => Strings[StringKey.SeeMore];
        /// <summary>
        /// Builds "Topic: name" from the localized prefix and upper-cases the whole string; it
        /// reads the topic's name, so it expects a topic to have been passed.
        /// </summary>
        public string Category => $"{Strings[StringKey.Topic]}: {_guidanceTopic.Name}".ToUpper();

        private ObservableCollection<TutorialItemViewModel> _tutorialItemViewModels;
        public ObservableCollection<TutorialItemViewModel> TutorialItemViewModels
        {
            get => _tutorialItemViewModels;
            set
            {
                SetProperty(ref _tutorialItemViewModels, value);
                // Reads value.Count, so this setter expects a non-null collection.
                ColumnAmount = value.Count;
            }
        }

        private int _columnAmount;
        public int ColumnAmount
        {
            get => _columnAmount;
            // Raises a change notice on every set, even when the value is unchanged.
            set
            {
                _columnAmount = value;
                RaisePropertyChanged(() => ColumnAmount);
            }
        }
        private bool _isLargeColumn;
        public bool IsLargeColumn
        {
            get => _isLargeColumn;
            set
            {
                _isLargeColumn = value;
                RaisePropertyChanged(() => IsLargeColumn);
            }
        }

        protected void OnSeeMoreCommand()
        {
            NavigationService.Navigate<TutorialListViewModel, GuidanceTopic>(_guidanceTopic);
        }

        protected override void OnItemClick()
        {
        }
    }
}
