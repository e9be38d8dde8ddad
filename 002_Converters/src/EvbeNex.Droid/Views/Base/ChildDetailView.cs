namespace EvbeNex.Droid.Views.Base
{
    /// <summary>A page opened from a detail page, shown in the same detail area above it.</summary>
    public abstract class ChildDetailView : DetailView
    {
    }
}
