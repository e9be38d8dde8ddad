/*
 * A single parameterless navigation call, NavigateToStore, that returns nothing.
 */
namespace EvbeNex.Core.Helpers.Interface
{
    public interface INavigationHelper
    {
        void NavigateToStore();
    }
}
