using EvbeNex.Core.ViewModels.Items;

namespace EvbeNex.Core.ViewModels.CustomerPro.Items
{
    /// <summary>
    /// Base of the rows and cards of the Pro-customer dashboard (see ProCustomerItemViewModelType)
    /// </summary>
    public abstract class BaseProCustomerItemViewModel : BaseItemViewModel
    {
    }
}
