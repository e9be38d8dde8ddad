using EvbeNex.Core.ViewModels.Base;
using EvbeNex.Shared.Enums;

namespace EvbeNex.Core.ViewModels.Popups
{
    /// <summary>
    /// Popup showing the terms of use of the given country
    /// </summary>
    public class PopupTermOfUseViewModel : PopupViewModel<Country>
    {
        private string _licenseContent;

        public string Title => Strings["LicenseTitle"].ToUpper();

        /// <summary>
        /// Text of the terms of use (shown in a WebView)
        /// </summary>
        public string LicenseContent
        {
            get => _licenseContent;
            set => SetProperty(ref _licenseContent, value);
        }

        /// <summary>
        /// Only Country.CAM has its own text. Every other country falls back to the VN text.
        /// </summary>
        public override void Prepare(Country country)
        {
            LicenseContent = country == Country.CAM ? Strings["LicenseContentCAM"] : Strings["LicenseContentVN"];
        }

        protected override void UnRegisterEvent()
        {
        }
    }
}
