/*
 * Shows a yes/no popup whose title and content come from a BasePopupContainer. It reports true
 * through SetResult when OK is pressed and leaves other outcomes to the base PopupViewModel.
 */
using EvbeNex.Core.Models;
using EvbeNex.Core.Services.Inteface;
using MvvmCross.Commands;
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Items;
using EvbeNex.Core.Messages;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class BasePopupOkCancelViewModel : PopupViewModel<BasePopupContainer, bool>
    {
        private string _title;
        public string Title
        {
            get => _title;
            set
            {
                SetProperty(ref _title, value);
            }
        }

        private string _content;
        public string Content
        {
            get => _content;
            set
            {
                SetProperty(ref _content, value);
            }
        }

        /// <summary>
        /// Both texts are copied straight from the container, so a null container throws a
        /// NullReferenceException here.
        /// </summary>
        public override void Prepare(BasePopupContainer container)
        {
            this.Title = container.Title;
            this.Content = container.Content;
            
        }
        /// <summary>
        /// The result is set before the base handler runs, so true is already in place when the
        /// base OK handling continues.
        /// </summary>
        protected override void OnOkClickHandler()
        {
            SetResult(true);
            base.OnOkClickHandler();
        }
        protected override void UnRegisterEvent() { }

    }
}
