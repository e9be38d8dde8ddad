// Stand-in for Plugin.Share: the device's share sheet; it prints what it would share and keeps it in Shared.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Share.Abstractions;

namespace Plugin.Share.Abstractions
{
    public class ShareMessage
    {
        public string Title { get; set; }

        public string Text { get; set; }

        public string Url { get; set; }
    }

    public interface IShare
    {
        Task<bool> Share(ShareMessage message);
    }
}

namespace Plugin.Share
{
    public static class CrossShare
    {
        private static readonly Lazy<IShare> Implementation = new Lazy<IShare>(() => new ShareImplementation());

        public static IShare Current => Implementation.Value;
    }

    public class ShareImplementation : IShare
    {
        /// <summary>
        /// Every message shared, oldest first
        /// </summary>
        public List<ShareMessage> Shared { get; } = new List<ShareMessage>();

        public Task<bool> Share(ShareMessage message)
        {
            if (message == null)
            {
                throw new ArgumentNullException(nameof(message));
            }

            lock (Shared)
            {
                Shared.Add(message);
            }

            Console.WriteLine($"[Share] {message.Title} | {message.Text} | {message.Url}");
            return Task.FromResult(true);
        }
    }
}
