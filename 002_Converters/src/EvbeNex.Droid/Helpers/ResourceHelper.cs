using Android.App;
using EvbeNex.Core.Helpers.Interface;

namespace EvbeNex.Droid.Helpers
{
    public class ResourceHelper : IResourceHelper
    {
        /// <summary>
        /// Builds a drawable URI inside this app's package, with icon as the resource name.
        /// </summary>
        public string IconPath(string icon)
        {
            return $"android.resource://{Application.Context.PackageName}/drawable/{icon}";
        }
    }
}
