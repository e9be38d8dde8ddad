using System;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Xunit;
using Host = AndroidHost.Program;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EvbeNex.Tests
{
    /// <summary>
    /// The stand-in web API on a free loopback port, and the app started on a fresh device through its own Setup, as
    /// stubs/AndroidHost starts it; lines are played as a user types them into the host
    /// </summary>
    public sealed class Phone : IDisposable
    {
        private readonly WebApplication _server;

        public Phone()
        {
            // a server a test: none may keep watching its settings files (the machine allows few watchers)
            Environment.SetEnvironmentVariable("DOTNET_hostBuilder__reloadConfigOnChange", "false");
            _server = EvbeNex.Api.Program.CreateApp(new[] { "--urls", "http://127.0.0.1:0" });
            _server.StartAsync().GetAwaiter().GetResult();
            Environment.SetEnvironmentVariable("EVBENEX_API_URL", _server.Urls.First() + "/");
            Environment.SetEnvironmentVariable("ANDROID_DEVICE_DIR", Directory.CreateTempSubdirectory("evbenex-device").FullName);
            Host.Start();
        }

        /// <summary>
        /// The view model on top of the screen
        /// </summary>
        public object Top => Host.Presenter.Top;

        /// <summary>
        /// Plays the lines (set, run, back …), each one's work finished before the next
        /// </summary>
        public Phone Play(params string[] lines)
        {
            foreach (var line in lines)
            {
                Host.Play(line);
            }

            return this;
        }

        public Phone LogIn(string username, string password)
            => Play($"set Username {username}", $"set Password {password}", "run LoginByUsernameCommand");

        /// <summary>
        /// True when a toast, a view shown or closed, or an error so far holds the text
        /// </summary>
        public bool Saw(string text) => Host.Presenter.History.Any(x => x.Contains(text));

        /// <summary>
        /// Launches the app again on the same device (what it saved stays), against the same server
        /// </summary>
        public void Relaunch() => Host.Start();

        public void Dispose()
        {
            _server.StopAsync().GetAwaiter().GetResult();
            _server.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }
    }
}
