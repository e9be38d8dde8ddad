/*
 * Builds the text shown in the receivables popup. Each entry becomes a line "- code: amount", with
 * the amount formatted for the current user's country. The lines are joined with newlines and
 * inserted into the localized template as its first placeholder.
 */
using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models;
using System.Collections.Generic;

namespace EvbeNex.Core.ViewModels.Popups
{
    public class PopupAccountReceivableDetailsViewModel : PopupViewModel<List<AccountReceivableDetails>>
    {
        public string Title => Strings["AccountReceivableText"].ToUpper();
        public string Content { get; private set; }

        public override void Prepare(List<AccountReceivableDetails> parameter)
        {
            string stringContent = string.Empty;
            // A null list gives the template with empty content, which is the same text an empty
            // list produces.
            if (parameter == null)
            {
                Content = string.Format(Strings["AccountReceivableDetails"], stringContent);
                return;
            }

            foreach (var line in parameter)
            {
                var lineText = $"- {line.CustomerCode}: {CurrencyHelper.GetPriceStringWithSuffix(line.Value, DataModel.CurrentUser.Country)}";
                stringContent += lineText + "\n";
            }

            Content = string.Format(Strings["AccountReceivableDetails"], stringContent);
        }

        protected override void UnRegisterEvent()
        {
        }
    }
}
