/*
 * Common base for list-row view models: it gives each row a lazily created ItemClickCommand bound
 * to the abstract OnItemClick, and helpers that publish detail and popup messages on the
 * messenger. Each row subscribes to language updates when it is built and unsubscribes in
 * UnRegisterEvent.
 */
using System;
using System.Windows.Input;
using EvbeNex.Core.Messages;
using EvbeNex.Core.Enums;
using EvbeNex.Core.ViewModels.Base;
using MvvmCross.Commands;

namespace EvbeNex.Core.ViewModels.Items
{
    public abstract class BaseItemViewModel : BaseViewModel
    {
        private ICommand _itemClickCommand;

        protected BaseItemViewModel()
        {

            // The subscription holds a reference to this row, so UnRegisterEvent has to run for
            // the row to stop receiving language updates.
            DataModel.LanguageUpdated += OnLanguageChanged;
        }

        protected override void UnRegisterEvent()
        {
            DataModel.LanguageUpdated -= OnLanguageChanged;
        }


        public ICommand ItemClickCommand => _itemClickCommand ?? (_itemClickCommand = new MvxCommand(OnItemClick));
        protected abstract void OnItemClick();

        /// <summary>
        /// Publishes a DetailMessage with this row as sender; whatever subscribes to DetailMessage
        /// decides what to show for the given type, title and back icon.
        /// </summary>
        protected void SendDetailMessage(Type type, Action callback, string title, bool isBackIconShown = true)
        {
            var detailMessage = new DetailMessage(this, type, callback, title, isBackIconShown);
            Messenger.Publish(detailMessage);
        }

        protected void SendPopupMessage(string title, string message, PopupType popupType)
        {
            var popupMessage = new PopupMessage(this, title, message, popupType);
            Messenger.Publish(popupMessage);
        }
    }
}
