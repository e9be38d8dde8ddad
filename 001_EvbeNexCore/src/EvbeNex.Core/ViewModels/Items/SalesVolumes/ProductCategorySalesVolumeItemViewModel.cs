/*
 * Read-only sales-volume row for a product category: the quantity is scaled by
 * ConstVariables.KgToTonRate and formatted with the localized template and plural postfix, the
 * category name is shown, and clicking does nothing.
 */
using EvbeNex.Shared;
using EvbeNex.Shared.Enums;
using EvbeNex.Shared.Helpers;
using EvbeNex.Shared.Models.SalesVolumes;

namespace EvbeNex.Core.ViewModels.Items.SalesVolumes
{
    public class ProductCategorySalesVolumeItemViewModel : BaseSalesVolumeItemViewModel<ProductCategorySalesVolume>
    {
        public ProductCategorySalesVolumeItemViewModel(ProductCategorySalesVolume item) : base(item)
        {
        }

        public override void Prepare(ProductCategorySalesVolume item)
        {
            var quantity = item.Quantity * ConstVariables.KgToTonRate;
            Quantity = string.Format(Strings[StringKey.SalesVolumesQuantity], quantity.ConvertDoubleToStringWithCommaFormat(), quantity.GetPostFixForPluralIfNeeded(Strings[StringKey.PostfixForPlural]));
            Name = item.CategoryName;
        }
    }
}
