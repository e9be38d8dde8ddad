/*
 * A read-only row for a note. Its text, author name and update time are set once in the
 * constructor, since the setters are private, and tapping the row does nothing.
 */
namespace EvbeNex.Core.ViewModels.Items
{
    public class NoteItemViewModel : BaseItemViewModel
    {
        #region Properties

        private string _note;

        public string Note
        {
            get => _note;
            private set => SetProperty(ref _note, value);
        }

        private string _name;

        public string Name
        {
            get => _name;
            private set => SetProperty(ref _name, value);
        }

        /// <summary>
        /// Held as a string, so callers must format the time before passing it in.
        /// </summary>
        private string _updatedTime;

        public string UpdatedTime
        {
            get => _updatedTime;
            private set => SetProperty(ref _updatedTime, value);
        }

        #endregion Properties

        #region Functions

        public NoteItemViewModel(string note, string name, string updatedTime)
        {
            Note = note;
            Name = name;
            UpdatedTime = updatedTime;
        }

        protected override void OnItemClick()
        {
        }

        #endregion Functions
    }
}
