/*
 * Holds the clicker's shared progress: cash, the click multiplier, dwarves and their costs, and
 * the shop and cosmetic unlocks. Scene scripts find it by the name "Persistance" and read or
 * change its fields. Awake starts Unity Services. Start keeps the object across scene loads,
 * starts the timers for passive mining and leaderboard posts, starts the save loop and loads Cloud
 * Save data. DataLoaded links loading to saving, and each shop purchase saves at once instead of
 * waiting for the next periodic save.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Unity.Services.Authentication;
using Unity.Services.Core;
using UnityEngine;
using Unity.Services.CloudSave;
using UnityEngine.UI;
using Newtonsoft.Json;
using Unity.Services.Leaderboards;

public class Persistance : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to reach Start; any later copy destroys its own GameObject.
    /// </summary>
    private static Persistance persistanceInstance;
    /// <summary>
    /// Kept as a double, stored under a key naming 64 bits, and sent as the leaderboard score.
    /// </summary>
    public double Cash;
    public float Multiplier = 1;
    /// <summary>
    /// The default 15 equals the cost formula in UpgradeMultiplier at Multiplier 1: (10 + 0*5)*1.5.
    /// </summary>
    public float MultiplierCost = 15;
    public int Dwarves = 0;
    /// <summary>
    /// The default 10 equals (Dwarves + 1)*10 at zero dwarves.
    /// </summary>
    public float DwarfCost = 10;
    public GameObject Shopkeep;
    public ShopKeepIdleLook ShopkeepScript;
    public bool CostumeShopUnlocked = false;
    public int CurrentCostumeSelected;
    public bool FirstTimeUnlockCostumeShop = true;
    /// <summary>
    /// Indexed by costume ID. LoadData writes indices 0 to 21, so when a save holds this key, the
    /// array needs at least 22 entries.
    /// </summary>
    public bool[] CostumesUnlocked;
    public bool HatShopUnlocked = false;
    public bool FirstTimeUnlockHatShop = true;
    /// <summary>
    /// Indexed by hat ID. LoadData writes indices 0 to 5, so it needs at least 6 entries.
    /// </summary>
    public bool[] HatsUnlocked;
    public int CurrentHatSelected;
    public bool CashResetDisclaimerSeen = false;
    /// <summary>
    /// Set only as the last step of LoadData; the save loop waits on it.
    /// </summary>
    public bool DataLoaded = false;

    async void Awake()
    {
        try
        {
            // Errors are only logged, so Cloud Save and Leaderboards calls made afterwards may
            // fail.
            await UnityServices.InitializeAsync();
        }
        catch (System.Exception e)
        {
            Debug.LogException(e);
        }
    }

    private void Start()
    {
        // Keeps this object when scenes change, which is what lets scene scripts find it by name
        // after each load.
        DontDestroyOnLoad(this);

        if (persistanceInstance == null)
        {
            persistanceInstance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        // Both timers are named by string, so renaming either method stops the timer without a
        // compile error. DwarfMine first runs after 0.5 s and then every second; AddScore first
        // runs after 10 s and then every 10 s.
        InvokeRepeating("DwarfMine", .5f, 1);
        InvokeRepeating("AddScore", 10, 10);

        // Starting the loop before LoadData is harmless, because the loop waits for DataLoaded
        // before its first save.
        StartCoroutine("SaveDataCoroutine");
        LoadData();
    }

    /// <summary>
    /// Saves one second after start, or once LoadData has applied the save if that is later, then
    /// every 180 seconds for the life of the object. After a failed load it never saves, so the
    /// defaults are not written over the player's progress.
    /// </summary>
    private IEnumerator SaveDataCoroutine()
    {
        yield return new WaitForSeconds(1);
        yield return new WaitUntil(() => DataLoaded);
        while (true)
        {
            SaveData(Cash, Multiplier, Dwarves, MultiplierCost, DwarfCost, CostumeShopUnlocked, FirstTimeUnlockCostumeShop, CostumesUnlocked, HatShopUnlocked, HatsUnlocked, FirstTimeUnlockHatShop);
            
            yield return new WaitForSeconds(180);
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// Takes the values as parameters rather than reading the fields, so callers pass the current
    /// fields in this order. The int dwarf count is widened to float. As async void, callers cannot
    /// await the write, and a SaveAsync exception is not caught here.
    /// </summary>
    public async void SaveData(double Cash, float Multiplier, float Dwarves, float MultiplierCost, float DwarfCost, bool CostumeShopUnlocked, bool FirstTimeUnlockCostumeShop, bool[] CostumesUnlocked, bool HatShopUnlocked, bool[] HatsUnlocked, bool FirstTimeUnlockHatShop)
    {
Debug.Log("Saving Data Lol");
            // These keys must match the ones LoadData asks for, or the value is saved but never
            // read back.
            var data = new Dictionary<string, object>
            {
                {"SaveDataCash64bit", Cash},
                {"SaveDataMultiplier", Multiplier},
                {"SaveDataDwarves", Dwarves},
                {"SaveDataMultiplierCost", MultiplierCost},
                {"SaveDataDwarfCost", DwarfCost},
                {"SaveDataCostumeShopUnlocked", CostumeShopUnlocked},
                {"SaveDataFirstTimeUnlockCS", FirstTimeUnlockCostumeShop},
                {"SaveDataCostumesUnlocked", CostumesUnlocked},
                {"SaveDataHatShopUnlocked", HatShopUnlocked},
                {"SaveDataHatsUnlocked", HatsUnlocked},
                {"SaveDataFirstTimeUnlockHS", FirstTimeUnlockHatShop}
            };

        // All eleven entries are written together in one request.
        await CloudSaveService.Instance.Data.Player.SaveAsync(data);
    }

    /// <summary>
    /// Requests every saved key plus the disclaimer flag. Each key the service returns overwrites
    /// its field, and a missing key leaves the current value, so a new player keeps the Inspector
    /// defaults.
    /// </summary>
    public async void LoadData()
    {
            var LoadedData = await CloudSaveService.Instance.Data.Player.LoadAsync(new HashSet<string> { "SaveDataCash64bit", "SaveDataMultiplier", "SaveDataDwarves", "SaveDataMultiplierCost", "SaveDataDwarfCost", "SaveDataCostumeShopUnlocked", "SaveDataFirstTimeUnlockCS", "SaveDataCostumesUnlocked", "SaveDataHatShopUnlocked", "SaveDataHatsUnlocked", "SaveDataFirstTimeUnlockHS", "SaveDataCashResetDisclaimerSeen" });

            if (LoadedData.TryGetValue("SaveDataCash64bit", out var CashValue))
            {
                // GetAs converts the stored value to the field's type; Dwarves is saved as a float
                // and read back as an int.
                Cash = CashValue.Value.GetAs<double>();
            }
            if (LoadedData.TryGetValue("SaveDataMultiplier", out var MultiplierValue))
            {
                Multiplier = MultiplierValue.Value.GetAs<float>();
            }
            if (LoadedData.TryGetValue("SaveDataDwarves", out var DwarvesValue))
            {
                Dwarves = DwarvesValue.Value.GetAs<int>();
            }
            if (LoadedData.TryGetValue("SaveDataMultiplierCost", out var MultiplierCostValue))
            {
                MultiplierCost = MultiplierCostValue.Value.GetAs<float>();
            }
            if (LoadedData.TryGetValue("SaveDataDwarfCost", out var DwarfCostValue))
            {
                DwarfCost = DwarfCostValue.Value.GetAs<float>();
            }
            if (LoadedData.TryGetValue("SaveDataCostumeShopUnlocked", out var CostumeShopUnlockedValue))
            {
                Debug.Log($"CostumeShopUnlocked value: {CostumeShopUnlockedValue.Value.GetAs<bool>()}");
                CostumeShopUnlocked = CostumeShopUnlockedValue.Value.GetAs<bool>();
            }
            if (LoadedData.TryGetValue("SaveDataFirstTimeUnlockCS", out var FirstTimeUnlockCostumeShopValue))
            {
                Debug.Log($"CostumeShopUnlocked value: {FirstTimeUnlockCostumeShopValue.Value.GetAs<bool>()}");
                FirstTimeUnlockCostumeShop = FirstTimeUnlockCostumeShopValue.Value.GetAs<bool>();
            }
            if (LoadedData.TryGetValue("SaveDataCostumesUnlocked", out var CostumeUnlockedValue))
            {
                // Copies slots 0 to 21 one by one into the existing array. If the stored array or
                // the local array has fewer entries, an IndexOutOfRangeException ends LoadData
                // before DataLoaded is set.
                CostumesUnlocked[0] = CostumeUnlockedValue.Value.GetAs<bool[]>()[0];
                CostumesUnlocked[1] = CostumeUnlockedValue.Value.GetAs<bool[]>()[1];
                CostumesUnlocked[2] = CostumeUnlockedValue.Value.GetAs<bool[]>()[2];
                CostumesUnlocked[3] = CostumeUnlockedValue.Value.GetAs<bool[]>()[3];
                CostumesUnlocked[4] = CostumeUnlockedValue.Value.GetAs<bool[]>()[4];
                CostumesUnlocked[5] = CostumeUnlockedValue.Value.GetAs<bool[]>()[5];
                CostumesUnlocked[6] = CostumeUnlockedValue.Value.GetAs<bool[]>()[6];
                CostumesUnlocked[7] = CostumeUnlockedValue.Value.GetAs<bool[]>()[7];
                CostumesUnlocked[8] = CostumeUnlockedValue.Value.GetAs<bool[]>()[8];
                CostumesUnlocked[9] = CostumeUnlockedValue.Value.GetAs<bool[]>()[9];
                CostumesUnlocked[10] = CostumeUnlockedValue.Value.GetAs<bool[]>()[10];
                CostumesUnlocked[11] = CostumeUnlockedValue.Value.GetAs<bool[]>()[11];
                CostumesUnlocked[12] = CostumeUnlockedValue.Value.GetAs<bool[]>()[12];
                CostumesUnlocked[13] = CostumeUnlockedValue.Value.GetAs<bool[]>()[13];
                CostumesUnlocked[14] = CostumeUnlockedValue.Value.GetAs<bool[]>()[14];
                CostumesUnlocked[15] = CostumeUnlockedValue.Value.GetAs<bool[]>()[15];
                CostumesUnlocked[16] = CostumeUnlockedValue.Value.GetAs<bool[]>()[16];
                CostumesUnlocked[17] = CostumeUnlockedValue.Value.GetAs<bool[]>()[17];
                CostumesUnlocked[18] = CostumeUnlockedValue.Value.GetAs<bool[]>()[18];
                CostumesUnlocked[19] = CostumeUnlockedValue.Value.GetAs<bool[]>()[19];
                CostumesUnlocked[20] = CostumeUnlockedValue.Value.GetAs<bool[]>()[20];
                CostumesUnlocked[21] = CostumeUnlockedValue.Value.GetAs<bool[]>()[21];
            }
            if (LoadedData.TryGetValue("SaveDataHatShopUnlocked", out var HatShopUnlockedValue))
            {
                Debug.Log($"CostumeShopUnlocked value: {HatShopUnlockedValue.Value.GetAs<bool>()}");
                HatShopUnlocked = HatShopUnlockedValue.Value.GetAs<bool>();
            }
            if (LoadedData.TryGetValue("SaveDataFirstTimeUnlockHS", out var FirstTimeUnlockHatShopValue))
            {
                Debug.Log($"CostumeShopUnlocked value: {FirstTimeUnlockHatShopValue.Value.GetAs<bool>()}");
                FirstTimeUnlockHatShop = FirstTimeUnlockHatShopValue.Value.GetAs<bool>();
            }
            if (LoadedData.TryGetValue("SaveDataHatsUnlocked", out var HatUnlockedValue))
            {
                Debug.Log($"CostumeShopUnlocked value: {HatUnlockedValue.Value.GetAs<bool[]>()}");
                // Copies hat slots 0 to 5 the same way, so both the stored and the local arrays
                // need six entries.
                HatsUnlocked[0] = HatUnlockedValue.Value.GetAs<bool[]>()[0];
                HatsUnlocked[1] = HatUnlockedValue.Value.GetAs<bool[]>()[1];
                HatsUnlocked[2] = HatUnlockedValue.Value.GetAs<bool[]>()[2];
                HatsUnlocked[3] = HatUnlockedValue.Value.GetAs<bool[]>()[3];
                HatsUnlocked[4] = HatUnlockedValue.Value.GetAs<bool[]>()[4];
                HatsUnlocked[5] = HatUnlockedValue.Value.GetAs<bool[]>()[5];
            }
            if (LoadedData.TryGetValue("SaveDataCashResetDisclaimerSeen", out var CashResetDisclaimerSeenValue))
            {
                Debug.Log($"CostumeShopUnlocked value: {CashResetDisclaimerSeenValue.Value.GetAs<bool>()}");
                CashResetDisclaimerSeen = CashResetDisclaimerSeenValue.Value.GetAs<bool>();
            }
            // Set last, so the save loop cannot write until every returned field has been applied.
            DataLoaded = true;
    }

    public void OnClick()
    {
        // One click adds the multiplier, so at Multiplier 3 each click adds 3.
        Cash = Cash + (1 * Multiplier);
    }

    public void UpgradeMultiplier()
    {
        // Searched on every call because the shop scene may have been reloaded. If nothing is
        // found, the reference from an earlier call is used.
        Shopkeep = GameObject.Find("Shopkeep");
        if (Shopkeep)
        {
            ShopkeepScript = Shopkeep.GetComponent<ShopKeepIdleLook>();
        }
        // The cost is recomputed from Multiplier before the check, so a stale or loaded
        // MultiplierCost does not matter. At Multiplier 2: (10 + 1*5)*1.5 = 22.5.
        MultiplierCost = ((10 + ((Multiplier - 1)*5)))*1.5f;
        if(Cash >= MultiplierCost)
        {
            ShopkeepScript.PurchaseAnim();
            Cash = Cash - MultiplierCost;
            Multiplier = Multiplier + 1;
            // After a purchase from Multiplier 2 to 3 the next cost is (10 + 2*5)*1.5 = 30.
            MultiplierCost = ((10 + ((Multiplier - 1)*5)))*1.5f;
        }
        else
        {
            ShopkeepScript.AngryAnim();
        }
    }

    public void UpgradeDwarves()
    {
        Shopkeep = GameObject.Find("Shopkeep");
        if (Shopkeep)
        {
            ShopkeepScript = Shopkeep.GetComponent<ShopKeepIdleLook>();
        }
        // Each dwarf costs 10 more than the one before: with 0 dwarves the cost is 10, and after
        // buying one it is 20.
        DwarfCost = (Dwarves + 1)*10;
        if(Cash >= DwarfCost)
        {
            ShopkeepScript.PurchaseAnim();
            Cash = Cash - DwarfCost;
            Dwarves = Dwarves + 1;
            DwarfCost = (Dwarves + 1)*10;
        }
        else
        {
            ShopkeepScript.AngryAnim();
        }
    }

    public void DwarfMine()
    {
        // Runs once a second, so 4 dwarves add 4 cash per second, independent of the multiplier.
        Cash = (Cash + Dwarves);
        Debug.Log(Cash);
    }

    public async void AddScore()
    {
        // Posts the current Cash, not a maximum, to the "TopClickScore" leaderboard; errors are
        // not caught here.
        var scoreResponse = await LeaderboardsService.Instance.AddPlayerScoreAsync("TopClickScore", Cash);
        Debug.Log(JsonConvert.SerializeObject(scoreResponse));
    }

    public void PurchaseCostumeShop()
    {
        Shopkeep = GameObject.Find("Shopkeep");
        if (Shopkeep)
        {
            ShopkeepScript = Shopkeep.GetComponent<ShopKeepIdleLook>();
        }
        // Costs a flat 5000 and saves immediately, instead of waiting up to 180 seconds for the
        // save loop.
        if (Cash >= 5000)
        {
            ShopkeepScript.PurchaseAnim();
            Cash = Cash - 5000;
            CostumeShopUnlocked = true;

            SaveData(Cash, Multiplier, Dwarves, MultiplierCost, DwarfCost, CostumeShopUnlocked, FirstTimeUnlockCostumeShop, CostumesUnlocked, HatShopUnlocked, HatsUnlocked, FirstTimeUnlockHatShop);
        }
    }

    public void PurchaseHatShop()
    {
        // Costs a flat 10000 and also saves at once; this purchase plays no shopkeeper animation.
        if (Cash >= 10000)
        {
            Cash = Cash - 10000;
            HatShopUnlocked = true;

            SaveData(Cash, Multiplier, Dwarves, MultiplierCost, DwarfCost, CostumeShopUnlocked, FirstTimeUnlockCostumeShop, CostumesUnlocked, HatShopUnlocked, HatsUnlocked, FirstTimeUnlockHatShop);
        }
    }
}
