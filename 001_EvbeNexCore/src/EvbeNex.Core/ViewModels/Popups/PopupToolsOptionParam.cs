using System.Collections.Generic;
using EvbeNex.Core.ViewModels.Items;

namespace EvbeNex.Core.ViewModels.Popups
{
    /// <summary>
    /// Parameter of PopupToolsOptionViewModel: the options to choose from and the popup title
    /// </summary>
    public class PopupToolsOptionParam
    {
        /// <summary>
        /// The popup uses this list as it is given and reads the chosen entry from each item's
        /// IsSelected.
        /// </summary>
        public List<FilterOptionItemViewModel> DataSource { get; set; }

        public string PopupTitle { get; set; }
    }
}
