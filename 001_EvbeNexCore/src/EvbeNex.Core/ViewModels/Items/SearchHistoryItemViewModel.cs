/*
 * Shows a past search keyword. When clicked, it puts the keyword into the main view model's search
 * key and runs that view model's search command.
 */
using EvbeNex.Core.Customs;
using EvbeNex.Core.ViewModels.Base;
using MvvmCross.Commands;

namespace EvbeNex.Core.ViewModels.Items
{
    public class SearchHistoryItemViewModel : BaseItemViewModel
    {
        public string Keyword { get; }

        public SearchHistoryItemViewModel(string keyword)
        {
            // The literal "NoData" marks an empty history and is replaced by its localized text,
            // which OnItemClick then recognizes so it can ignore the click.
            if ("NoData".Equals(keyword))
            {
                Keyword = Strings[Constants.LanguageKeys.NoData];
            }
            else
            {
                Keyword = keyword;
            }
        }
        
        protected override void OnItemClick()
        {
            if (Strings[Constants.LanguageKeys.NoData].Equals(Keyword))
            {
                return;
            }
            
            // The key must be set before the search command runs.
            MasterViewModel.Instance.SearchKey = Keyword;
            MasterViewModel.Instance.TriggerSearchCommand.Execute(null);
            MasterViewModel.Instance.ShouldHideKeyboard = true;
        }
    }
}
