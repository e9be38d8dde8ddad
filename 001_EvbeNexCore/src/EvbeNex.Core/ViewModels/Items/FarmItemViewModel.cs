/*
 * Represents one farm entry in an editable list. Removal is handed back to the owner through a
 * callback that receives this entry's index, and tapping the row itself does nothing.
 */
using System;
using System.Windows.Input;
using EvbeNex.Core.Customs;
using EvbeNex.Shared.Models;
namespace EvbeNex.Core.ViewModels.Items
{
    public class FarmItemViewModel : BaseItemViewModel
    {
        /// <summary>
        /// The owner's removal handler. It may be null, in which case the remove command does
        /// nothing.
        /// </summary>
        private readonly Action<int> _removeFarmAction;
        private ICommand _removeFarmCommand;
        /// <summary>
        /// The command is created on first access and then reused for the lifetime of the item.
        /// </summary>
        public ICommand RemoveFarmCommand => _removeFarmCommand ?? (_removeFarmCommand = new MvxLockedButtonCommand(OnRemoveFarm));
        private void OnRemoveFarm()
        {
            // Passes the current FarmIndex, so the owner must keep the index in step with the
            // entry's position if entries are renumbered after a removal.
            _removeFarmAction?.Invoke(FarmIndex);
        }
        private string _farmName = "fà fầ";
        private string _farmNamePlaceHolder = "Nhap Ten trang trai";
        public FarmItemViewModel(int farmIndex, Action<int> removeFarmAction)
        {
            _removeFarmAction = removeFarmAction;
            FarmIndex = farmIndex;
        }

        /// <summary>
        /// It is public and settable, so the value reported on removal is whatever it holds when
        /// the command runs, not necessarily the one given to the constructor.
        /// </summary>
        public int FarmIndex { get; set; }

        public string FarmName
        {
            get
            {
                return _farmName;
            }

            set
            {
                SetProperty(ref _farmName, value);
            }
        }

        public string FarmNamePlaceHolder
        {
            get
            {
                return _farmNamePlaceHolder;
            }

            set
            {
                _farmNamePlaceHolder = value;
                SetProperty(ref _farmNamePlaceHolder, value);
            }
        }
        public string Title { get { return "Ho va ten"; } }
        /// <summary>
        /// Row taps are deliberately empty. Interaction goes through the remove command and the
        /// bound name field.
        /// </summary>
        protected override void OnItemClick()
        {
        }
    }
}
