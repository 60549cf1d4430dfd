// Stand-in for Unity Gaming Services' core (UnityServices, RequestFailedException), and the state
// that the other services stand-ins share: kept in memory, and in the JSON file that the
// environment variable SERVICES_STATE names when it is set. Every call completes at once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Unity.Services.Leaderboards.Models;
using Unity.Services.Lobbies.Models;

namespace Unity.Services.Core
{
    public class RequestFailedException : Exception
    {
        public RequestFailedException(string message) : base(message)
        {
        }
    }

    public static class UnityServices
    {
        public static Task InitializeAsync() => Task.CompletedTask;
    }

    /// <summary>What the services keep between runs.</summary>
    public class ServicesState
    {
        public class Account
        {
            public string PlayerId;
            public string Password;
        }

        public Dictionary<string, Account> Accounts = new Dictionary<string, Account>();
        public Dictionary<string, string> PlayerNames = new Dictionary<string, string>();
        public string SessionPlayerId;
        public Dictionary<string, Dictionary<string, string>> Saves = new Dictionary<string, Dictionary<string, string>>();
        public Dictionary<string, List<LeaderboardEntry>> Scores = new Dictionary<string, List<LeaderboardEntry>>();
        public Dictionary<string, Lobby> Lobbies = new Dictionary<string, Lobby>();

        internal static ServicesState Current = new ServicesState();
        internal static string SignedInPlayerId;
        internal static readonly Random Random = new Random();

        static string FilePath => Environment.GetEnvironmentVariable("SERVICES_STATE");

        /// <summary>As a new run finds them: nobody signed in, the rest from the file if there is one.</summary>
        public static void Restart()
        {
            SignedInPlayerId = null;
            Current = FilePath != null && File.Exists(FilePath) ? JsonConvert.DeserializeObject<ServicesState>(File.ReadAllText(FilePath)) : Current;
        }

        /// <summary>Forgets everything that is kept in memory.</summary>
        public static void Reset()
        {
            SignedInPlayerId = null;
            Current = new ServicesState();
        }

        internal static string Player() => SignedInPlayerId ?? throw new RequestFailedException("No player is signed in");

        internal static string NewPlayer()
        {
            var id = Guid.NewGuid().ToString("N").Substring(0, 28);
            Current.PlayerNames[id] = "Player#" + Random.Next(10000).ToString("D4");
            return id;
        }

        /// <summary>Runs one request: a failure comes back as a failed task, and what changed is kept.</summary>
        internal static Task<T> Request<T>(Func<T> request)
        {
            try
            {
                var result = request();
                if (FilePath != null) File.WriteAllText(FilePath, JsonConvert.SerializeObject(Current, Formatting.Indented));
                return Task.FromResult(result);
            }
            catch (Exception e)
            {
                return Task.FromException<T>(e);
            }
        }

        internal static Task Request(Action request) => Request(() =>
        {
            request();
            return true;
        });
    }
}

namespace Unity.Services.Core.Environments
{
}
