// Stand-in for Unity Friends: the signed-in player's friends. None can be added from the game, so
// the list is empty. Not Unity's code.
using System.Collections.Generic;
using Unity.Services.Core;

namespace Unity.Services.Friends
{
    public class FriendsService
    {
        public static FriendsService Instance { get; } = new FriendsService();

        public IReadOnlyList<string> Friends
        {
            get
            {
                ServicesState.Player();
                return new List<string>();
            }
        }
    }
}

namespace Unity.Services.Friends.Http
{
}
