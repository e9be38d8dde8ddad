using EvbeNex.Core.Enums;

namespace EvbeNex.Core.Models
{
    public class PopupContainer
    {
        public NumberOfPopupButton NumberOfPopupButton { get; set; }

        public string Title { get; set; }

        public string Content { get; set; }

        /// <summary>
        /// Represent container for popup content
        /// </summary>
        /// <param name="title">Title</param>
        /// <param name="content">Content</param>
        /// <param name="numberOfPopupButton">Number of button displayed in popup</param>
        public PopupContainer(string title, string content, NumberOfPopupButton numberOfPopupButton)
        {
            Title = title;
            Content = content;
            NumberOfPopupButton = numberOfPopupButton;
        }
    }
}
