/*
 * A mutable title and content pair that is filled by the constructor.
 */
namespace EvbeNex.Core.Models
{
    public class BasePopupContainer
    {
        public string Title { get; set; }

        public string Content { get; set; }

        public BasePopupContainer(string title, string content)
        {
            Title = title;
            Content = content;
        }
    }
}
