/*
 * Builds one row of the tutorial filter panel, either a topic row or a period row. It reads the
 * current choice from DataModel.TutorialFilter. A topic row resolves its topic id to a name from
 * the loaded topics. A period row turns the period enum into a Guid id and a localized label.
 * Tapping the row informs the owner and sends a filter-option popup message with empty title and
 * text.
 */
using System;
using System.Linq;
using EvbeNex.Core.DataModels;
using EvbeNex.Core.Enums;
using MvvmCross.ViewModels;

namespace EvbeNex.Core.ViewModels.Items
{
    public class FilterItemTutorialViewModel : FilterItemViewModel
    {
        private Action<TutorialFilterType> _filterSelected;
        /// <summary>
        /// Not assigned by this class.
        /// </summary>
        public string FilterIdentityString { get; set; }
        public FilterItemTutorialViewModel(Action<TutorialFilterType> filterSelected, TutorialFilterType filterItemType)
        {
            _filterSelected = filterSelected;
            FilterItemType = filterItemType;
            FilterId = Guid.Empty;
            switch (filterItemType)
            {
                case TutorialFilterType.Topic:
                    FilterTitle = Strings["Topic"];
                    if (DataModel.TutorialFilter != null)
                    {
                        FilterId = DataModel.TutorialFilter.TopicId;
                    }
                    // Skipped when no topic is chosen or the topics are not loaded, leaving the
                    // default "All".
                    if (FilterId != Guid.Empty && DataModel.GuidanceTopics != null)
                    {
                        FilterValue = DataModel.GuidanceTopics.FirstOrDefault(c => c.Id == FilterId).Name;
                    }
                    break;
                case TutorialFilterType.Period:
                    
                    FilterTitle = Strings["Period"];
                    // Unlike the topic case, TutorialFilter is read without a null check here, so
                    // it must already be set before a period row is built.
                    FilterId = ToGuid((int)DataModel.TutorialFilter.Period);

                    // The label is found by looking up the period enum's name as a string key.
                    FilterValue = Strings[DataModel.TutorialFilter.Period.ToString()];
                    break;
            }
        }

        /// <summary>
        /// Puts the int's bytes (from BitConverter, in machine byte order) at the start of a zeroed
        /// 16-byte array. On little-endian hardware, 3 becomes
        /// 00000003-0000-0000-0000-000000000000, and 0 becomes Guid.Empty.
        /// </summary>
        public static Guid ToGuid(int value)
        {
            byte[] bytes = new byte[16];
            BitConverter.GetBytes(value).CopyTo(bytes, 0);
            return new Guid(bytes);
        }
        public TutorialFilterType FilterItemType { get; private set; }


        protected override void OnItemClick()
        {
            _filterSelected.Invoke(FilterItemType);
            SendPopupMessage("", "", PopupType.FilterOption);
        }
    }
}
