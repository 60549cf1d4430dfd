// Stand-in for Unity Authentication: username and password accounts, anonymous players, one cached
// session and player names with a "#" and four digits, kept by ServicesState. Not Unity's code.
using System.Linq;
using System.Threading.Tasks;
using Unity.Services.Core;

namespace Unity.Services.Authentication
{
    public class AuthenticationException : RequestFailedException
    {
        public AuthenticationException(string message) : base(message)
        {
        }
    }

    public class AuthenticationService
    {
        public static AuthenticationService Instance { get; } = new AuthenticationService();

        static ServicesState State => ServicesState.Current;

        public bool IsSignedIn => ServicesState.SignedInPlayerId != null;

        public string PlayerId => ServicesState.SignedInPlayerId;

        public string PlayerName => IsSignedIn ? State.PlayerNames[PlayerId] : null;

        public bool SessionTokenExists => State.SessionPlayerId != null;

        public Task SignUpWithUsernamePasswordAsync(string username, string password) => ServicesState.Request(() =>
        {
            // Only emptiness is checked in this stub; Unity's service also enforces length and
            // character rules on usernames and passwords.
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password)) throw new AuthenticationException("Username and password must not be empty");
            if (State.Accounts.ContainsKey(username)) throw new AuthenticationException("Username is already taken");
            var id = ServicesState.NewPlayer();
            State.Accounts[username] = new ServicesState.Account { PlayerId = id, Password = password };
            SignIn(id);
        });

        public Task SignInWithUsernamePasswordAsync(string username, string password) => ServicesState.Request(() =>
        {
            if (username == null || !State.Accounts.TryGetValue(username, out var account) || account.Password != password) throw new AuthenticationException("Invalid username or password");
            SignIn(account.PlayerId);
        });

        /// <summary>The cached player when there is a session, else a new one.</summary>
        public Task SignInAnonymouslyAsync() => ServicesState.Request(() => SignIn(State.SessionPlayerId ?? ServicesState.NewPlayer()));

        public void SignOut(bool clearCredentials = false)
        {
            ServicesState.SignedInPlayerId = null;
            if (clearCredentials) ServicesState.Request(() => State.SessionPlayerId = null);
        }

        public Task<string> UpdatePlayerNameAsync(string playerName) => ServicesState.Request(() =>
            State.PlayerNames[ServicesState.Player()] = playerName + "#" + ServicesState.Random.Next(10000).ToString("D4"));

        /// <summary>
        /// autoGenerate is ignored; every player here gets a name in NewPlayer, so there is always
        /// one to return.
        /// </summary>
        public Task<string> GetPlayerNameAsync(bool autoGenerate = true) => ServicesState.Request(() => State.PlayerNames[ServicesState.Player()]);

        public Task UpdatePasswordAsync(string currentPassword, string newPassword) => ServicesState.Request(() =>
        {
            var account = State.Accounts.Values.FirstOrDefault(a => a.PlayerId == ServicesState.Player());
            if (account == null || account.Password != currentPassword) throw new AuthenticationException("The current password is wrong");
            account.Password = newPassword;
        });

        static void SignIn(string playerId)
        {
            ServicesState.SignedInPlayerId = playerId;
            State.SessionPlayerId = playerId;
        }
    }
}
