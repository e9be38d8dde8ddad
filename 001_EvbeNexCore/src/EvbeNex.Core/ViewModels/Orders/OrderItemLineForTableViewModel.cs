/*
 * Holds one table row as three parallel arrays of cell texts, text alignments and column width
 * percents, all set together by the constructor through SetProperty so bound views are notified.
 */
using EvbeNex.Core.Enums;
using EvbeNex.Core.ViewModels.Items;

namespace EvbeNex.Core.ViewModels.Orders
{
    public class OrderItemLineForTableViewModel : BaseItemViewModel
    {
        private float[] _columnWidthPercents;
        private string[] _contents;
        private TextAlignment[] _textAlignments;

        public float[] ColumnWidthPercents
        {
            get => _columnWidthPercents;
            set => SetProperty(ref _columnWidthPercents, value);
        }

        public string[] Contents
        {
            get => _contents;
            set => SetProperty(ref _contents, value);
        }

        public TextAlignment[] TextAlignments
        {
            get => _textAlignments;
            set => SetProperty(ref _textAlignments, value);
        }

        /// <summary>
        /// The arrays are stored as given, so a later change to an element is seen through the same
        /// reference but raises no property change.
        /// </summary>
        public OrderItemLineForTableViewModel(string[] contents, TextAlignment[] textAlignments, float[] columnWidthPercents)
        {
            Contents = contents;
            TextAlignments = textAlignments;
            ColumnWidthPercents = columnWidthPercents;
        }

        protected override void OnItemClick()
        {
        }
    }
}
