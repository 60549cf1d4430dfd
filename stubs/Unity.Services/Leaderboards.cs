// Stand-in for Unity Leaderboards: each player's latest score under the player's name, ordered
// highest first, kept by ServicesState. Not Unity's code.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Unity.Services.Core;
using Unity.Services.Leaderboards.Exceptions;
using Unity.Services.Leaderboards.Models;

namespace Unity.Services.Leaderboards
{
    public class GetScoresOptions
    {
        public int Offset { get; set; }
        public int Limit { get; set; } = 10;
    }

    public class GetPlayerRangeOptions
    {
        public int RangeLimit { get; set; } = 5;
    }

    public class LeaderboardsService
    {
        public static LeaderboardsService Instance { get; } = new LeaderboardsService();

        /// <summary>Highest first, each entry with its place from 0.</summary>
        static List<LeaderboardEntry> Ranked(string leaderboardId)
        {
            ServicesState.Current.Scores.TryGetValue(leaderboardId, out var entries);
            return (entries ?? new List<LeaderboardEntry>()).OrderByDescending(e => e.Score)
                .Select((e, rank) => new LeaderboardEntry { PlayerId = e.PlayerId, PlayerName = e.PlayerName, Score = e.Score, Rank = rank }).ToList();
        }

        static int Place(List<LeaderboardEntry> ranked)
        {
            var player = ServicesState.Player();
            return ranked.FindIndex(e => e.PlayerId == player) is var place && place >= 0 ? place : throw new LeaderboardsException("The player has no score on this leaderboard");
        }

        public Task<LeaderboardEntry> AddPlayerScoreAsync(string leaderboardId, double score) => ServicesState.Request(() =>
        {
            var player = ServicesState.Player();
            var scores = ServicesState.Current.Scores;
            if (!scores.ContainsKey(leaderboardId)) scores[leaderboardId] = new List<LeaderboardEntry>();
            // The player's earlier entry is always replaced, even by a lower score; a Unity
            // leaderboard keeps the latest score only when configured to, and otherwise the best.
            scores[leaderboardId].RemoveAll(e => e.PlayerId == player);
            scores[leaderboardId].Add(new LeaderboardEntry { PlayerId = player, PlayerName = ServicesState.Current.PlayerNames[player], Score = score });
            var ranked = Ranked(leaderboardId);
            return ranked[Place(ranked)];
        });

        public Task<LeaderboardEntry> GetPlayerScoreAsync(string leaderboardId) => ServicesState.Request(() =>
        {
            var ranked = Ranked(leaderboardId);
            return ranked[Place(ranked)];
        });

        public Task<LeaderboardScoresPage> GetScoresAsync(string leaderboardId, GetScoresOptions options = null) => ServicesState.Request(() =>
        {
            options ??= new GetScoresOptions();
            var ranked = Ranked(leaderboardId);
            return new LeaderboardScoresPage { Offset = options.Offset, Limit = options.Limit, Total = ranked.Count, Results = ranked.Skip(options.Offset).Take(options.Limit).ToList() };
        });

        /// <summary>RangeLimit entries above the player and as many below.</summary>
        public Task<LeaderboardScores> GetPlayerRangeAsync(string leaderboardId, GetPlayerRangeOptions options = null) => ServicesState.Request(() =>
        {
            int limit = (options ?? new GetPlayerRangeOptions()).RangeLimit;
            var ranked = Ranked(leaderboardId);
            int place = Place(ranked), first = System.Math.Max(0, place - limit);
            return new LeaderboardScores { Results = ranked.Skip(first).Take(place - first + limit + 1).ToList() };
        });
    }
}

namespace Unity.Services.Leaderboards.Models
{
    public class LeaderboardEntry
    {
        public string PlayerId;
        public string PlayerName;
        public int Rank;
        public double Score;
    }

    public class LeaderboardScoresPage
    {
        public int Offset;
        public int Limit;
        public int Total;
        public List<LeaderboardEntry> Results;
    }

    public class LeaderboardScores
    {
        public List<LeaderboardEntry> Results;
    }
}

namespace Unity.Services.Leaderboards.Exceptions
{
    public class LeaderboardsException : RequestFailedException
    {
        public LeaderboardsException(string message) : base(message)
        {
        }
    }
}
