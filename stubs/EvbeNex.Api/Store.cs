// Stand-in for the company's web API (stubs/EvbeNex.Api): part of the server that serves the core's ApiConfig URLs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EvbeNex.Shared.Models;
using Newtonsoft.Json;

namespace EvbeNex.Api
{
    /// <summary>
    /// The server's data, in memory: read from the seed file at start, changed by the requests
    /// </summary>
    public class Store
    {
        /// <summary>
        /// Guards every read and change of the store (requests run in parallel)
        /// </summary>
        public readonly object Lock = new object();

        public Setting AppInfo { get; set; }

        public List<Account> Users { get; set; } = new List<Account>();

        /// <summary>
        /// Access tokens given at log-in, to the id of their user
        /// </summary>
        [JsonIgnore]
        public Dictionary<string, Guid> Tokens { get; } = new Dictionary<string, Guid>();

        /// <summary>
        /// Codes sent by SMS, by phone number
        /// </summary>
        [JsonIgnore]
        public Dictionary<string, SentCode> SentCodes { get; } = new Dictionary<string, SentCode>();

        public static Store Load(string seedPath)
        {
            return JsonConvert.DeserializeObject<Store>(File.ReadAllText(seedPath));
        }

        /// <summary>
        /// An area's own data, read from Seed/&lt;area&gt;.json beside this assembly (each server gets its own copy)
        /// </summary>
        public static T LoadSeed<T>(string area)
        {
            var folder = Path.GetDirectoryName(typeof(Store).Assembly.Location);
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(Path.Combine(folder, "Seed", area + ".json")));
        }

        public Account UserOfToken(string token)
        {
            lock (Lock)
            {
                return token != null && Tokens.TryGetValue(token, out var userId) ? Users.FirstOrDefault(x => x.User.Id == userId) : null;
            }
        }

        /// <summary>
        /// A new access token for the user
        /// </summary>
        public string IssueToken(Account account)
        {
            lock (Lock)
            {
                var token = Guid.NewGuid().ToString("N");
                Tokens[token] = account.User.Id;
                return token;
            }
        }
    }

    /// <summary>
    /// A user as the server keeps it: what the app sees, plus the MD5 hash of the password (the app sends the hash)
    /// </summary>
    public class Account
    {
        public CustomerAppUserDto User { get; set; }

        public string PasswordHash { get; set; }

        public bool Locked { get; set; }

        /// <summary>
        /// A log-in code that needs no SMS (the app's guest account logs in with a fixed one)
        /// </summary>
        public string StandingCode { get; set; }

        public List<DeviceInfoDto> Devices { get; set; } = new List<DeviceInfoDto>();
    }

    public class SentCode
    {
        public string Code { get; set; }

        public DateTime ExpiresAt { get; set; }

        /// <summary>
        /// When the codes asked for this number today were sent (the limit is per day)
        /// </summary>
        public List<DateTime> SentTimes { get; set; } = new List<DateTime>();
    }
}
