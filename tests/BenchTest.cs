using System;
using System.Collections.Generic;
using System.IO;
using TMPro;
using Unity.Services.CloudSave;
using Unity.Services.Core;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new run of the example's bench with empty services, driven by the example's
/// commands; it reads the scripts' state and what the run prints.
/// </summary>
public abstract class BenchTest
{
    readonly StringWriter output = new StringWriter();

    protected BenchTest()
    {
        ServicesState.Reset();
        Console.SetOut(output);
        Bench.Build();
    }

    protected static Persistance Game => Bench.Get<Persistance>("Persistance");

    protected static string Text(string name) => Bench.Get<TMP_Text>(name).text;

    protected static bool Shown(string name) => Bench.Get<Transform>(name).gameObject.activeSelf;

    protected static List<string> Triggers(string name) => Bench.Get<Animator>(name).triggers;

    /// <summary>What these commands printed.</summary>
    protected string Run(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (var command in commands) Bench.Command(command);
        return output.ToString().Substring(from);
    }

    /// <summary>The next run of the game, with what the services keep; what its start printed.</summary>
    protected string Restart()
    {
        int from = output.GetStringBuilder().Length;
        Bench.Build();
        return output.ToString().Substring(from);
    }

    /// <summary>Signs out whoever is signed in, then signs this player up or in with the login panel.</summary>
    protected string As(string name, string button = "SignUp", string password = "secret") =>
        Run("click AccountUIOpen SignOut", "type Username " + name, "type Password " + password, "click LoginHandler " + button);

    /// <summary>The signed-in player's cloud keys that the game writes.</summary>
    protected static Dictionary<string, Item> Cloud() => CloudSaveService.Instance.Data.Player.LoadAsync(new HashSet<string> {
        "SaveDataCash64bit", "SaveDataMultiplier", "SaveDataDwarves", "SaveDataMultiplierCost", "SaveDataDwarfCost", "SaveDataCostumeShopUnlocked",
        "SaveDataFirstTimeUnlockCS", "SaveDataCostumesUnlocked", "SaveDataHatShopUnlocked", "SaveDataHatsUnlocked", "SaveDataFirstTimeUnlockHS",
        "SaveDataCashResetDisclaimerSeen", "SaveDataCash", "SaveDataDisclaimerSeen" }).Result;
}
