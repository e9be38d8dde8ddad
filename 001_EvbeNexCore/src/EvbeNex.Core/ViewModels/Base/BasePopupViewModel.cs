using EvbeNex.Core.Enums;
using EvbeNex.Core.Models;

namespace EvbeNex.Core.ViewModels.Base
{
    /// <summary>
    /// ViewModel for Popup
    /// </summary>
    public class BasePopupViewModel : PopupViewModel<PopupContainer, bool>
    {
        #region variables

        private string _title;
        private string _content;

        #endregion

        #region properties

        /// <summary>
        /// Title of Popup
        /// </summary>
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        /// <summary>
        /// Content of Popup
        /// </summary>
        public string Content
        {
            get => _content;
            set => SetProperty(ref _content, value);
        }

        /// <summary>
        /// The popup button
        /// <para>One : only OK Button</para>
        /// <para>Two : OK and Cancel Button</para>
        /// </summary>
        public NumberOfPopupButton NumberOfPopupButton { get; set; }
        #endregion

        #region methods

        /// <summary>
        /// Assign value to Title and Content
        /// </summary>
        /// <param name="container"></param>
        public override void Prepare(PopupContainer container)
        {
            Title = container.Title;
            Content = container.Content;
            NumberOfPopupButton = container.NumberOfPopupButton;
        }

        /// <summary>
        /// Handler for OK Button
        /// </summary>
        protected override void OnOkClickHandler()
        {
            //when okclick button , we  set the result the true
            SetResult(true);

            base.OnOkClickHandler();
        }
        protected override void UnRegisterEvent()
        {
            //no event
        }

        #endregion
    }
}
