// Stand-in for MvvmCross (core): presentation values handed with a navigation request.
namespace MvvmCross.ViewModels
{
    public interface IMvxBundle
    {
    }
}
