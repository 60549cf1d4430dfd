// Stand-in for Unity Cloud Save's player data: each signed-in player's keys, the values kept as JSON
// by ServicesState. Not Unity's code.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Unity.Services.Core;

namespace Unity.Services.CloudSave
{
    public class CloudSaveService
    {
        public static CloudSaveService Instance { get; } = new CloudSaveService();

        public DataService Data { get; } = new DataService();
    }

    public class DataService
    {
        public PlayerDataService Player { get; } = new PlayerDataService();
    }

    public class PlayerDataService
    {
        static Dictionary<string, string> Saves()
        {
            var player = ServicesState.Player();
            if (!ServicesState.Current.Saves.TryGetValue(player, out var saves)) ServicesState.Current.Saves[player] = saves = new Dictionary<string, string>();
            return saves;
        }

        public Task SaveAsync(Dictionary<string, object> data) => ServicesState.Request(() =>
        {
            var saves = Saves();
            foreach (var pair in data) saves[pair.Key] = JsonConvert.SerializeObject(pair.Value);
        });

        /// <summary>Only the keys that exist come back.</summary>
        public Task<Dictionary<string, Item>> LoadAsync(HashSet<string> keys) => ServicesState.Request(() =>
            Saves().Where(pair => keys.Contains(pair.Key)).ToDictionary(pair => pair.Key, pair => new Item { Key = pair.Key, Value = new SavedValue(pair.Value) }));

        public Task DeleteAsync(string key) => ServicesState.Request(() => Saves().Remove(key));
    }

    public class Item
    {
        public string Key;
        public SavedValue Value;
    }

    public class SavedValue
    {
        readonly string json;

        public SavedValue(string json) => this.json = json;

        /// <summary>Converts as it reads, so a whole number saved as a float reads as an int.</summary>
        public T GetAs<T>() => JToken.Parse(json).ToObject<T>();
    }
}
