using System;
using System.IO;
using System.Linq;
using System.Net.Http;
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
        /// <summary>
        /// The names of the servers of the app's pictures and files, which the device's hosts file points at the server
        /// </summary>
        private static readonly string[] CmsHosts = { "cms.example", "cms.portal.example", "cms.feedportal.example" };

        /// <summary>
        /// One server and store per Phone; it is stopped and disposed in Dispose, so no test sees
        /// another's changes.
        /// </summary>
        private readonly WebApplication _server;
        /// <summary>
        /// How many History entries FailOnError has already checked, so that each line fails only
        /// for the errors it produced itself.
        /// </summary>
        private int _checkedEvents;

        /// <param name="seedPath">the server's store (default: its seed.json)</param>
        public Phone(string seedPath = null)
        {
            // a server a test: none may keep watching its settings files (the machine allows few watchers)
            Environment.SetEnvironmentVariable("DOTNET_hostBuilder__reloadConfigOnChange", "false");
            // Port 0 lets the system pick a free port. The address actually bound is read from
            // Urls only after the start.
            _server = EvbeNex.Api.Program.CreateApp(new[] { "--urls", "http://127.0.0.1:0" }, seedPath);
            // The server must be listening before the app starts, because the first start already
            // talks to it.
            _server.StartAsync().GetAwaiter().GetResult();
            // The trailing "/" lets relative paths such as "api/product/search" append to the
            // address rather than replace its last segment.
            Environment.SetEnvironmentVariable("EVBENEX_API_URL", _server.Urls.First() + "/");
            Environment.SetEnvironmentVariable("ANDROID_HOSTS", string.Join(";", CmsHosts.Select(x => x + "=" + _server.Urls.First())));
            // A new empty directory per Phone: a first start saves nothing beforehand. It is set
            // only here, so Relaunch keeps what was saved.
            Environment.SetEnvironmentVariable("ANDROID_DEVICE_DIR", Directory.CreateTempSubdirectory("evbenex-device").FullName);
            // This runs last, once the server is up and every variable above is set.
            Relaunch();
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
                // Each line is checked right after it runs, so a failure names the line that
                // printed the error.
                Host.Play(line);
                FailOnError(line);
            }

            // Returned for chaining, as in new Phone().LogIn(…).Play(…).
            return this;
        }

        /// <summary>
        /// The fields are set before the command that reads them.
        /// </summary>
        public Phone LogIn(string username, string password)
            => Play($"set Username {username}", $"set Password {password}", "run LoginByUsernameCommand");

        /// <summary>
        /// True when a toast, a view shown or closed, or an error so far holds the text
        /// </summary>
        public bool Saw(string text) => Host.Presenter.History.Any(x => x.Contains(text));

        /// <summary>
        /// Launches the app again on the same device (what it saved stays), against the same server
        /// </summary>
        public void Relaunch()
        {
            Host.Start();
            // Set back to 0, so after a start the whole History is checked again.
            _checkedEvents = 0;
            // Errors printed while starting are reported under "(start)".
            FailOnError("(start)");
        }

        /// <summary>
        /// Fails the test when what a line did printed an error: a screen whose view could not open, an exception in the app
        /// </summary>
        private void FailOnError(string line)
        {
            // One snapshot, so the skipped count and the stored length agree.
            var events = Host.Presenter.History.ToArray();
            var errors = events.Skip(_checkedEvents).Where(x => x.StartsWith("error")).ToList();
            // Moved past these errors even when the assertion below fails.
            _checkedEvents = events.Length;
            Assert.True(errors.Count == 0, $"{line}:\n{string.Join("\n", errors)}");
        }

        /// <summary>
        /// What the device downloads at a url of the app's pictures and files (an error when the server has nothing there)
        /// </summary>
        public byte[] Download(string url)
        {
            var uri = new Uri(url);
            // Only the names the hosts file redirects are allowed; any other host fails the test.
            Assert.Contains(uri.Host, CmsHosts);
            using var http = new HttpClient();
            // The host is replaced by the local server, and path and query are kept:
            // ".../a/b.pdf?x=1" becomes server + "/a/b.pdf?x=1". A status other than success
            // throws.
            return http.GetByteArrayAsync(_server.Urls.First() + uri.PathAndQuery).Result;
        }

        /// <summary>
        /// A file on this machine for the device's picker: a small PNG picture, or the given bytes
        /// </summary>
        public static string File(string name, byte[] bytes = null)
        {
            // Each call gets a new directory, so the same name given twice makes two files and the
            // first is not overwritten.
            var path = Path.Combine(Directory.CreateTempSubdirectory("evbenex-files").FullName, name);
            using var stream = System.IO.File.Create(path);
            if (bytes == null)
            {
                // A 4 × 3 bitmap compressed to PNG.
                Android.Graphics.Bitmap.CreateBitmap(4, 3, Android.Graphics.Bitmap.Config.Argb8888).Compress(Android.Graphics.Bitmap.CompressFormat.Png, 100, stream);
            }
            else
            {
                stream.Write(bytes);
            }

            return path;
        }

        public void Dispose()
        {
            // The server is stopped before it is disposed.
            _server.StopAsync().GetAwaiter().GetResult();
            _server.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }
    }
}
