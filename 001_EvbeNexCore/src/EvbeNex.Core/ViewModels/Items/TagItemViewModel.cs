/*
 * Shows a guidance tag label. When clicked, it opens the tag list for a new topic whose only set
 * field is that label.
 */
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Core.ViewModels.Support;
using EvbeNex.Shared.Models;
using MvvmCross.Commands;

namespace EvbeNex.Core.ViewModels.Items
{
    /// <summary>
    /// Tag item view model
    /// </summary>
    public class TagItemViewModel : BaseItemViewModel
    {
        public TagItemViewModel(string label)
        {
            // Only space characters are trimmed from both ends; tabs and line breaks stay. A null
            // label throws here.
            Label = label.Trim(' ');
        }

        public string Label { get; private set; }

        protected void OnClickCommand()
        {
        }

        protected override void OnItemClick()
        {
            NavigationService.Navigate<TutorialTagListViewModel, GuidanceTopic>(new GuidanceTopic
            {
                Name = Label
            });
        }
    }
}
