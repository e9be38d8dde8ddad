namespace EvbeNex.Core.ViewModels.Base
{
    /// <summary>
    /// Marks a ViewModel shown as a popup over the current screen (it keeps the master's menus as they are)
    /// </summary>
    public interface IPopupViewModel
    {
    }
}
