// Stand-in for Unity Lobby: lobbies with a join code and a player limit, kept by ServicesState.
// Not Unity's code.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Unity.Services.Core;
using Unity.Services.Lobbies.Models;

namespace Unity.Services.Lobbies
{
    public class LobbyServiceException : RequestFailedException
    {
        public LobbyServiceException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// Holds no settings, so passing options changes nothing; Unity's class carries settings such
    /// as IsPrivate.
    /// </summary>
    public class CreateLobbyOptions
    {
    }

    public class LobbyService
    {
        public static LobbyService Instance { get; } = new LobbyService();

        static Dictionary<string, Lobby> Lobbies => ServicesState.Current.Lobbies;

        static Lobby Find(string lobbyId) => lobbyId != null && Lobbies.TryGetValue(lobbyId, out var lobby) ? lobby : throw new LobbyServiceException("No lobby with id " + lobbyId);

        public Task<Lobby> CreateLobbyAsync(string lobbyName, int maxPlayers, CreateLobbyOptions options = null) => ServicesState.Request(() =>
        {
            var player = ServicesState.Player();
            var code = new string(Enumerable.Range(0, 6).Select(_ => (char)('A' + ServicesState.Random.Next(26))).ToArray());
            var lobby = new Lobby { Id = System.Guid.NewGuid().ToString("N"), Name = lobbyName, LobbyCode = code, MaxPlayers = maxPlayers, HostId = player, Players = new List<string> { player } };
            return Lobbies[lobby.Id] = lobby;
        });

        /// <summary>Keeps the lobby alive; said on standard output, as a server's log would.</summary>
        public Task SendHeartbeatPingAsync(string lobbyId) => ServicesState.Request(() =>
        {
            ServicesState.Player();
            Find(lobbyId);
            System.Console.WriteLine("Heartbeat " + lobbyId);
        });

        public Task<Lobby> JoinLobbyByCodeAsync(string lobbyCode) => ServicesState.Request(() =>
        {
            var player = ServicesState.Player();
            var lobby = Lobbies.Values.FirstOrDefault(l => l.LobbyCode == lobbyCode) ?? throw new LobbyServiceException("No lobby with code " + lobbyCode);
            if (!lobby.Players.Contains(player))
            {
                if (lobby.Players.Count >= lobby.MaxPlayers) throw new LobbyServiceException("The lobby is full");
                lobby.Players.Add(player);
            }
            return lobby;
        });

        public Task RemovePlayerAsync(string lobbyId, string playerId) => ServicesState.Request(() =>
        {
            // Any signed-in player may remove anyone in this stub; in Unity a player may remove
            // only itself unless it is the host.
            ServicesState.Player();
            if (!Find(lobbyId).Players.Remove(playerId)) throw new LobbyServiceException("No player " + playerId + " in the lobby");
        });

        public Task DeleteLobbyAsync(string lobbyId) => ServicesState.Request(() =>
        {
            // Any signed-in player may delete the lobby in this stub; in Unity only the host may.
            ServicesState.Player();
            Lobbies.Remove(Find(lobbyId).Id);
        });
    }
}

namespace Unity.Services.Lobbies.Models
{
    public class Lobby
    {
        public string Id;
        public string Name;
        public string LobbyCode;
        public int MaxPlayers;
        public string HostId;
        public List<string> Players;
    }
}
