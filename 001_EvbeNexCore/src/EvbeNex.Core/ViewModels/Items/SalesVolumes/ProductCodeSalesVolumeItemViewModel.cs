/*
 * Read-only sales-volume row for a product code: the quantity is scaled by
 * ConstVariables.KgToTonRate and formatted with the localized template and plural postfix, the
 * product code is shown, and clicking does nothing.
 */
using EvbeNex.Shared;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models.SalesVolumes;

namespace EvbeNex.Core.ViewModels.Items.SalesVolumes
{
    public class ProductCodeSalesVolumeItemViewModel : BaseSalesVolumeItemViewModel<ProductCodeSalesVolume>
    {
        public ProductCodeSalesVolumeItemViewModel(ProductCodeSalesVolume item) : base(item)
        {
        }

        public override void Prepare(ProductCodeSalesVolume item)
        {
            var quantity = item.Quantity * ConstVariables.KgToTonRate;
            Quantity = string.Format(Strings[StringKey.SalesVolumesQuantity], quantity.ConvertDoubleToStringWithCommaFormat(), quantity.GetPostFixForPluralIfNeeded(Strings[StringKey.PostfixForPlural]));
            Name = item.ProductCode;
        }
    }
}
