// Stand-in for MvvmCross (core): the static entry point to the IoC container.
using MvvmCross.IoC;

namespace MvvmCross
{
    public static class Mvx
    {
        private static IMvxIoCProvider _ioCProvider;

        /// <summary>
        /// The app-wide container; a setup replaces it with a fresh one when it starts.
        /// </summary>
        public static IMvxIoCProvider IoCProvider
        {
            // Unlike MvvmCross, where IoCProvider has no setter and is null until a setup creates
            // the container, this stub builds a container on first read and lets a setup replace
            // it.
            get => _ioCProvider ?? (_ioCProvider = new MvxIoCContainer());
            set => _ioCProvider = value;
        }
    }
}
