// Stand-in for MvvmCross.Plugin.Visibility: the platform-neutral visibility a value converter gives.
namespace MvvmCross.Plugin.Visibility
{
    public enum MvxVisibility
    {
        Visible,
        Hidden,
        Collapsed
    }
}
