// The start: builds the one bench scene with every script of src/ and reads commands from standard
// input, as README.md says.
using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using Unity.Services.Core;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        bool quit = false;
        // Subscribed before Build, so a quit raised during the first frame also stops the loop;
        // the flag is checked before each read, so no line after the quitting command is read.
        Application.quitting += () => quit = true;
        Bench.Build();
        string line;
        while (!quit && (line = Console.ReadLine()) != null) Bench.Command(line);
    }
}

public static class Bench
{
    /// <summary>
    /// Each object's activeSelf as last reported; Report prints an object only when it differs from
    /// this, and an object not yet recorded only when it is active.
    /// </summary>
    static readonly Dictionary<GameObject, bool> shown = new Dictionary<GameObject, bool>();
    /// <summary>
    /// Each label's text as last printed; a label missing here counts as having empty text.
    /// </summary>
    static readonly Dictionary<TMP_Text, string> labels = new Dictionary<TMP_Text, string>();
    /// <summary>
    /// How many of each animator's triggers are already printed, so Report prints only the ones
    /// after that count.
    /// </summary>
    static readonly Dictionary<Animator, int> triggers = new Dictionary<Animator, int>();

    /// <summary>A new run: the scene, then its first frame.</summary>
    public static void Build()
    {
        // Engine.Reset destroys every object of an earlier Build and ServicesState.Restart signs
        // everyone out; Restart rather than ServicesState.Reset, so accounts, saves and scores
        // from an earlier Build in this process, or from the SERVICES_STATE file, are still there.
        Engine.Reset();
        ServicesState.Restart();
        // The three report records are keyed by objects and components of the world that was just
        // destroyed, so they are emptied with it.
        shown.Clear();
        labels.Clear();
        triggers.Clear();

        // ShopKeepIdleLook looks up its Animator in Start, which runs in the first frame, after
        // both components are on the object.
        Make("Shopkeep").AddComponent<Animator>().gameObject.AddComponent<ShopKeepIdleLook>();
        var transition = Make("SceneTransition");
        transition.AddComponent<Animator>();
        // The transition script is given its own object, the one holding the Animator added above.
        transition.AddComponent<SceneTransitionAnimScript>().SceneTransition = transition;
        // One panel shared by LoginHandler as LoginTab and by AccountUIOpen as Login.
        var loginPanel = Make("LoginPanel");

        // Made before Persistance, so a returning player is signed in before the save loads.
        var login = Script<LoginHandler>("LoginHandler");
        login.Username = Make("Username").AddComponent<TMP_InputField>();
        login.Password = Make("Password").AddComponent<TMP_InputField>();
        // The error label starts hidden and is recorded as hidden at the end of Build, so Report
        // prints it only once it is shown.
        login.ErrorHandler = Label("ErrorHandler").gameObject;
        login.ErrorHandler.SetActive(false);
        login.LoginTab = loginPanel;

        var persistance = Script<Persistance>("Persistance");
        // Unlocked gives arrays with only entry 0 set; the lengths, 22 costumes and 6 hats, match
        // the ClickDude sprite arrays and the CashDisclaimer reset arrays below, so keep them
        // equal when changing one.
        persistance.CostumesUnlocked = Unlocked(22);
        persistance.HatsUnlocked = Unlocked(6);

        var friends = Script<FriendsTabOpener>("FriendsTab");
        friends.FriendsTab = Make("FriendsPanel", false);
        friends.NotLoggedInTab = Make("NotLoggedInTab", false);
        Script<FriendsTabOpenScript>("FriendsTabOpenScript");

        // Input attaches to an object that must already exist, here the one Script just made, so
        // the input field sits on the AccessCode script's own object.
        Script<AccessCode>("AccessCode").Password = Input("AccessCode");
        var account = Script<AccountUIOpen>("AccountUIOpen");
        account.Login = loginPanel;
        account.IDCard = Make("IDCard", false);
        Script<BugReport>("BugReport");
        Script<BuyMultipleDwarves>("BuyMultipleDwarves").QuantityInput = Input("BuyMultipleDwarves");
        Script<BuyMultipleMultipliers>("BuyMultipleMultipliers").QuantityInput = Input("BuyMultipleMultipliers");

        var disclaimer = Script<CashDisclaimer>("CashDisclaimer");
        disclaimer.ResetCostumeArray = Unlocked(22);
        disclaimer.ResetCostumeArrayPlusLimiteds = Unlocked(22);
        // Entry 7 is the LimitedCostumeShop's ThisCostumeID below, so the two reset arrays differ
        // only in that limited costume.
        disclaimer.ResetCostumeArrayPlusLimiteds[7] = true;
        disclaimer.CashResetButton = Make("CashResetButton", false);
        disclaimer.AlreadyResetButton = Make("AlreadyResetButton", false);
        disclaimer.DeniedText = Label("DeniedText");

        var cash = Script<CashText>("CashText");
        // Label finds the CashText object made on the line before, so this text label sits on the
        // same object as the CashText script; the two upgrade scripts below get their labels the
        // same way.
        Label("CashText");
        cash.MultTMPText = Label("MultText");
        cash.DwarfTMPText = Label("DwarfText");

        var password = Script<ChangePasswordScript>("ChangePasswordScript");
        password.OldPassword = Make("OldPassword").AddComponent<TMP_InputField>();
        password.NewPassword = Make("NewPassword").AddComponent<TMP_InputField>();

        // On the main screen unlocked shops get entry buttons; on the shop screen locked ones get purchase buttons.
        var main = Script<CheckIfCostumeShopUnlocked>("CheckIfCostumeShopUnlocked1");
        main.gameObject.AddComponent<Animator>();
        main.CostumeShopButton = Make("CostumeShopButton");
        main.HatShopButton = Make("HatShopButton");
        var shop = Script<CheckIfCostumeShopUnlocked>("CheckIfCostumeShopUnlocked2");
        shop.gameObject.AddComponent<Animator>();
        shop.shop = true;
        shop.CostumeShopButton = Make("BuyCostumeShopButton");
        shop.HatShopButton = Make("BuyHatShopButton");
        // The hat check shares the shop screen's purchase button for hats rather than having one
        // of its own.
        Script<HatShopCheckUnlocked>("HatShopCheckUnlocked").HatButton = shop.HatShopButton;

        var award = Script<CheckPlayerIdAward>("CheckPlayerIdAward");
        award.GoldenAward = Make("GoldenAward", false);
        award.SilverAward = Make("SilverAward", false);

        var dude = Script<ClickDude>("ClickDude");
        dude.Dude = Make("Dude");
        dude.Dude.AddComponent<Image>();
        dude.HatImage = Make("Hat").AddComponent<Image>();
        dude.Costumes = Art(22);
        dude.Hats = Art(6);

        Script<DeleteAccount>("DeleteAccount").buttondeletedatatext = Label("DeleteAccount");
        Script<DwarfButtonTextUpgrade>("DwarfButtonTextUpgrade");
        Label("DwarfButtonTextUpgrade");
        Script<MultButtonTextUpgrade>("MultButtonTextUpgrade");
        Label("MultButtonTextUpgrade");
        var dwarves = Script<DwarfSpawn>("DwarfSpawn");
        dwarves.Dwarf = Make("Dwarf");
        // The dwarf template gets one blank sprite; ClickDude's arrays are blank sprites too, all
        // named Blank.
        dwarves.Dwarf.AddComponent<Image>().sprite = Art(1)[0];
        dwarves.DwarfParent = Make("DwarfParent");

        // Three rows of each leaderboard view, places 1 to 3, with objects named by the row
        // number, for example RangeName2 and TopScore2 for the second row.
        for (int i = 1; i <= 3; i++)
        {
            var range = Script<GetRangeLeaderboardScores>("GetRangeLeaderboardScores" + i);
            range.LeaderboardPlace = i;
            range.LeaderboardName = Label("RangeName" + i);
            range.LeaderboardScore = Label("RangeScore" + i);
            range.LeaderboardBackgroundImage = range.gameObject.AddComponent<Image>();
            var top = Script<GetTopLeaderboardScores>("GetTopLeaderboardScores" + i);
            top.RankingNumber = i;
            top.ScoreText = Label("TopName" + i);
            top.ScoreTextCash = Label("TopScore" + i);
        }
        Script<GetUsernameText>("GetUsernameText").UsernameText = Label("GetUsernameText");
        Script<GoToShop>("GoToShop").SceneToLoad = 3;

        var limited = Script<LimitedCostumeShop>("LimitedCostumeShop");
        limited.ThisCostumeID = 7;
        limited.CostumeButtonText = Label("LimitedCostumeShop");
        limited.CostumeName = "Limited";
        limited.CostumeRequirement = "Event prize";

        var loading = Script<LoadScreenPassby>("LoadScreenPassby");
        loading.LoadingText = Label("LoadScreenPassby");
        loading.LoadingStrings = new[] { "Loading...", "Polishing the pickaxes..." };

        var lobbying = Script<Lobbying>("Lobbying");
        lobbying.DeleteLobbyButton = Make("DeleteLobbyButton", false);
        lobbying.Code = Input("Lobbying");

        var score = Script<PersonalScore>("PersonalScore");
        score.ScoreText = Label("PersonalScore");
        score.NotLoggedInObj = Make("NotLoggedInScore", false);
        var welcome = Script<RandomJermaLine>("RandomJermaLine");
        welcome.JermaText = Label("RandomJermaLine");
        welcome.JermaWelcomeStrings = new[] { "Welcome back!", "Click me!" };
        Script<SaveGameManually>("SaveGameManually");

        // Costumes 1 to 3 cost 100, 200 and 300; the hats below, 1 and 2, cost 500 and 1000.
        for (int i = 1; i <= 3; i++)
        {
            var costume = Script<SelectorCostumeShop>("SelectorCostumeShop" + i);
            costume.ThisCostumeID = i;
            costume.CostumeButtonText = Label("SelectorCostumeShop" + i);
            costume.CostumeName = "Costume " + i;
            costume.CostumeCost = 100 * i;
        }
        for (int i = 1; i <= 2; i++)
        {
            var hat = Script<SelectorHatShop>("SelectorHatShop" + i);
            hat.ThisHatID = i;
            hat.HatButtonText = Label("SelectorHatShop" + i);
            hat.HatName = "Hat " + i;
            hat.HatCost = 500 * i;
        }
        Script<quitgame>("quitgame");

        // Every object made so far is recorded as it stands before any script runs, so the report
        // after the first frame prints only what Start and Update changed, plus each label that
        // holds text and every animator trigger.
        foreach (var o in Engine.Objects) shown[o] = o.activeSelf;
        // A frame of zero game time: Start and then Update run once on each script of an active
        // object.
        Engine.Frame(0);
        Report();
    }

    /// <summary>One command and what it changed, then one frame and what that changed.</summary>
    public static void Command(string line)
    {
        // At most three parts, so the text of a type command keeps its spaces: "type Username ann
        // lee" sets Username to "ann lee".
        var words = line.Trim().Split(' ', 3);
        switch (words[0])
        {
            // Takes the first live object of that name and, on it, the first script with a public
            // method of that name taking no arguments; a missing object or method prints a message
            // instead.
            case "click" when words.Length == 3:
                var target = Engine.Objects.FirstOrDefault(o => o.name == words[1])?.GetComponents<MonoBehaviour>().FirstOrDefault(b => b.GetType().GetMethod(words[2], Type.EmptyTypes) != null);
                if (target == null) Console.WriteLine("No " + words[2] + " on " + words[1]);
                else Engine.Click(target, words[2]);
                break;
            case "type" when words.Length >= 2:
                // With no text the field is emptied; Get uses First, so an unknown object name
                // throws instead of printing a message.
                Get<TMP_InputField>(words[1]).text = words.Length == 3 ? words[2] : "";
                break;
            case "wait" when words.Length == 2:
                // Invariant culture, so 0.5 means half a second on any locale; Engine.Wait runs
                // frames of at most 0.1 s until that much game time has passed.
                Engine.Wait(double.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                break;
            // A blank line still reports and runs one frame.
            case "":
                break;
            default:
                Console.WriteLine("Commands: click OBJECT METHOD, type OBJECT TEXT, wait SECONDS");
                break;
        }
        // The first report shows what the command did at once; the zero-length frame then lets
        // async continuations, coroutines, invokes and Destroy take effect, and the second report
        // shows those.
        Report();
        Engine.Frame(0);
        Report();
    }

    /// <summary>The component of that type on the object of that name, shown or hidden.</summary>
    public static T Get<T>(string name) => Engine.Objects.First(o => o.name == name).GetComponent<T>();

    static void Report()
    {
        foreach (var o in Engine.Objects.ToList())
        {
            // An object already recorded is printed when its activeSelf changed; a new one only if
            // it is active, so an object made hidden stays silent until shown.
            if (shown.TryGetValue(o, out var was) ? was != o.activeSelf : o.activeSelf) Console.WriteLine(o.name + (o.activeSelf ? " shown" : " hidden"));
            shown[o] = o.activeSelf;
            var label = o.GetComponent<TMP_Text>();
            // A label seen for the first time is compared with empty text, so it is printed only
            // if it already holds some.
            if (label != null && (labels.TryGetValue(label, out var text) ? text : "") != label.text)
            {
                labels[label] = label.text;
                Console.WriteLine(o.name + ": " + label.text);
            }
            var animator = o.GetComponent<Animator>();
            if (animator == null) continue;
            // seen stays 0 for an animator not met before, so all its triggers so far are printed,
            // each once.
            triggers.TryGetValue(animator, out var seen);
            foreach (var trigger in animator.triggers.Skip(seen)) Console.WriteLine(o.name + " trigger " + trigger);
            triggers[animator] = animator.triggers.Count;
        }
    }

    static GameObject Make(string name, bool active = true)
    {
        var o = new GameObject(name);
        o.SetActive(active);
        return o;
    }

    /// <summary>
    /// Script objects are always made active, so their Start and Update run from the next frame.
    /// </summary>
    static T Script<T>(string name) where T : MonoBehaviour, new() => Make(name).AddComponent<T>();

    /// <summary>
    /// Reuses an object of that name when Find returns one, otherwise makes a new active one;
    /// either way a text label is added to it.
    /// </summary>
    static TMP_Text Label(string name) => (GameObject.Find(name) ?? Make(name)).AddComponent<TMP_Text>();

    static TMP_InputField Input(string name) => GameObject.Find(name).AddComponent<TMP_InputField>();

    /// <summary>
    /// Only entry 0 is true, for example Unlocked(6) gives true then five false; a count of 0
    /// throws.
    /// </summary>
    static bool[] Unlocked(int count)
    {
        var unlocked = new bool[count];
        unlocked[0] = true;
        return unlocked;
    }

    static Sprite[] Art(int count) => Enumerable.Range(0, count).Select(_ => new Sprite { name = "Blank" }).ToArray();
}
