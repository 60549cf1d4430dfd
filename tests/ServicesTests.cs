/*
 * Drives the account, cloud save, leaderboard, friends and lobby screens against the bench's
 * services, which start empty in each test and keep their data across Restart. Several players
 * share one run by switching with As, so anything written as one player is checked while that
 * player is signed in. Timed saves and heartbeats are checked by waiting just short of an interval
 * and then up to it.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Unity.Services.Authentication;
using Unity.Services.CloudSave;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Account, cloud save, leaderboard, friends and lobbies.</summary>
public class ServicesTests : BenchTest
{
    [Fact]
    public void SignUpAndLoginShowErrorsAndTheNextRunIsSignedIn()
    {
        As("alice", "SignUp", "pw1");
        Assert.Matches("^alice#[0-9]{4}$", Text("GetUsernameText"));
        var player = AuthenticationService.Instance.PlayerId;
        // A taken name and an empty name each show an error.
        As("alice", "SignUp", "other");
        Assert.True(Shown("ErrorHandler"));
        Assert.Equal("Error: Username is already taken", Text("ErrorHandler"));
        As("", "SignUp");
        Assert.StartsWith("Error: ", Text("ErrorHandler"));
        // While signed out, the account button opens the login panel; a failed login leaves it
        // shown and a successful one hides it.
        Run("click AccountUIOpen Click");
        As("alice", "Login", "wrong");
        Assert.Equal("Error: Invalid username or password", Text("ErrorHandler"));
        Assert.True(Shown("LoginPanel"));
        As("alice", "Login", "pw1");
        Assert.Equal("Success! Logged In!", Text("ErrorHandler"));
        Assert.False(Shown("LoginPanel"));
        // The session survives Restart, so the next run is the same player without logging in.
        Restart();
        Assert.Equal(player, AuthenticationService.Instance.PlayerId);
    }

    [Fact]
    public void AccountPanelPasswordChangeAndSignOut()
    {
        Run("click AccountUIOpen Click");
        Assert.True(Shown("LoginPanel"));
        As("bob", "SignUp", "old");
        Run("click AccountUIOpen Click");
        Assert.True(Shown("IDCard"));
        // A wrong old password prints an AuthenticationException; the typed new password stays in
        // its box for the retry.
        Assert.Contains("AuthenticationException", Run("type OldPassword nope", "type NewPassword new", "click ChangePasswordScript ChangePassword"));
        Assert.Contains("Password updated.", Run("type OldPassword old", "click ChangePasswordScript ChangePassword"));
        Run("click AccountUIOpen SignOut");
        // Signing out also drops the session token, so after that only the new password logs in
        // and lasts to the next run.
        Assert.False(Shown("IDCard") || AuthenticationService.Instance.SessionTokenExists);
        As("bob", "Login", "old");
        Assert.False(AuthenticationService.Instance.IsSignedIn);
        As("bob", "Login", "new");
        Restart();
        Assert.True(AuthenticationService.Instance.IsSignedIn);
        Assert.False(Shown("GoldenAward") || Shown("SilverAward"));
    }

    [Fact]
    public void SavesAfterOneSecondThenEvery180AndLoadsAtStart()
    {
        As("saver");
        Restart();
        Game.Cash = 12.5;
        Run("wait 1");
        // The first save comes after 1 second and writes 11 of the 14 keys Cloud asks for. The
        // next save comes 180 seconds later, so at 180.9 the cloud still holds 12.5 and at 181 it
        // holds 99.
        Assert.Equal(11, Cloud().Count);
        Game.Cash = 99;
        Run("wait 179.9");
        Assert.Equal(12.5, Cloud()["SaveDataCash64bit"].Value.GetAs<double>());
        Run("wait 0.1");
        Assert.Equal(99, Cloud()["SaveDataCash64bit"].Value.GetAs<double>());
        Game.Dwarves = 3;
        Run("click SaveGameManually SaveDataClick");
        Restart();
        Assert.Equal((99.0, 3), (Game.Cash, Game.Dwarves));
        Run("click AccountUIOpen SignOut");
        Restart();
        // Logging in during a run that began signed out must not overwrite the cloud, so a second
        // later it still holds 99.
        As("saver", "Login");
        Run("wait 1");
        Assert.Equal(99, Cloud()["SaveDataCash64bit"].Value.GetAs<double>());
    }

    [Fact]
    public void DeleteAccountWipesTheCloudAndStartsAgain()
    {
        As("deleter");
        Game.Cash = 500;
        Game.Dwarves = 2;
        Game.HatsUnlocked[3] = true;
        Run("click SaveGameManually SaveDataClick");
        // The cloud and the local state are wiped at once, but scene 0 loads only a second later.
        Assert.DoesNotContain("LoadScene", Run("click DeleteAccount StartDeleteDataCoroutine"));
        Assert.Empty(Cloud());
        Assert.Equal((0.0, 0, 1f, false), (Game.Cash, Game.Dwarves, Game.Multiplier, Game.HatsUnlocked[3]));
        Assert.Equal("Deleting...", Text("DeleteAccount"));
        Assert.Contains("LoadScene 0", Run("wait 1"));
    }

    [Fact]
    public void DisclaimerFlagLoadsAfterDeleteAccount()
    {
        As("reset");
        Run("click CashDisclaimer OkDeleteVoid", "click SaveGameManually SaveDataClick", "click DeleteAccount StartDeleteDataCoroutine");
        // After the reset and the delete, CostumesUnlocked is the disclaimer's own array instance,
        // and the next start must still load without a NullReferenceException.
        Assert.Same(Bench.Get<CashDisclaimer>("CashDisclaimer").ResetCostumeArray, Game.CostumesUnlocked);
        var printed = Restart();
        Assert.DoesNotContain("NullReferenceException", printed);
        Assert.Contains("CostumeShopUnlocked value: True", printed);
    }

    [Fact]
    public void CashDisclaimerResetsOnceAndVerifiesTheFlag()
    {
        As("veteran");
        Game.Cash = 80;
        Game.CostumesUnlocked[7] = true;
        // Writes the old SaveDataCash key straight to the cloud, which makes the next run offer
        // both disclaimer buttons.
        CloudSaveService.Instance.Data.Player.SaveAsync(new Dictionary<string, object> { { "SaveDataCash", 80 } });
        Run("click SaveGameManually SaveDataClick");
        Restart();
        Assert.True(Shown("CashResetButton") && Shown("AlreadyResetButton"));
        // No seen flag is stored yet, so the claim of an earlier reset is refused.
        Run("click CashDisclaimer AlreadyDeletedVoid");
        Assert.Equal("Couldn't verify reset. Try again", Text("DeniedText"));
        // The reset zeroes cash, gives the costume array that keeps the limited costumes, removes
        // the old cash and costume keys and stores the seen flag. From then on, the claim and the
        // next start both load scene 2.
        Assert.Contains("LoadScene 2", Run("click CashDisclaimer OkDeleteVoid"));
        Assert.Equal(0, Game.Cash);
        Assert.Same(Bench.Get<CashDisclaimer>("CashDisclaimer").ResetCostumeArrayPlusLimiteds, Game.CostumesUnlocked);
        var cloud = Cloud();
        Assert.False(cloud.ContainsKey("SaveDataCash") || cloud.ContainsKey("SaveDataCostumesUnlocked"));
        Assert.True(cloud["SaveDataCashResetDisclaimerSeen"].Value.GetAs<bool>());
        Assert.Contains("LoadScene 2", Run("click CashDisclaimer AlreadyDeletedVoid"));
        Assert.Contains("LoadScene 2", Restart());
    }

    [Fact]
    public void LeaderboardRowsAndTheOwnScore()
    {
        Assert.True(Shown("NotLoggedInScore"));
        As("alice");
        Game.Cash = 100;
        Run("wait 10");
        As("bob");
        Game.Cash = 250.5;
        Run("wait 10", "click SaveGameManually SaveDataClick");
        Restart();
        Run("");
        Assert.Equal("250.50", Text("PersonalScore"));
        // Bench's 250.5 ranks above alice's 100, and both are shown to two decimals.
        Assert.Equal(("#1: bob", "$250.50", "#2: alice", "$100.00"), (Text("TopName1"), Text("TopScore1"), Text("TopName2"), Text("TopScore2")));
        // In the range list the signed-in player's own row reads You!, and only that row is
        // coloured gold (255, 194, 25).
        Assert.Equal(("#1: You!", "#2: alice", "$100.00"), (Text("RangeName1"), Text("RangeName2"), Text("RangeScore2")));
        Assert.Equal(new Color32(255, 194, 25, 255), Bench.Get<Image>("GetRangeLeaderboardScores1").color);
        Assert.NotEqual(new Color32(255, 194, 25, 255), Bench.Get<Image>("GetRangeLeaderboardScores2").color);
    }

    [Fact]
    public void FriendsTabOpensForSignedInPlayersOnly()
    {
        Run("click FriendsTabOpenScript OnClick");
        Assert.True(Shown("NotLoggedInTab"));
        As("friendly");
        Restart();
        Assert.True(Shown("FriendsPanel"));
        // Signed in, the panel opens at start, prints its friends list by type name and closes
        // within 2 seconds.
        Assert.Contains("System.Collections.Generic.List", Run("wait 2"));
        Assert.False(Shown("FriendsPanel"));
        Run("click FriendsTabOpenScript OnClick");
        Assert.True(Shown("FriendsPanel"));
        Assert.False(Shown("NotLoggedInTab"));
    }

    [Fact]
    public void LobbyIsCreatedJoinedLeftAndDeleted()
    {
        As("host");
        var created = Run("click Lobbying CreateLobby");
        var lobby = Bench.Get<Lobbying>("Lobbying").CurrentLobby;
        Assert.Contains(lobby.LobbyCode, created);
        Assert.True(Shown("DeleteLobbyButton"));
        // The host sends exactly one heartbeat in 15 seconds.
        Assert.Single(Regex.Matches(Run("wait 15"), "Heartbeat " + lobby.Id));
        As("guest");
        Run("type Lobbying " + lobby.LobbyCode, "click Lobbying JoinLobby");
        As("third");
        // The typed code stays in the box, so this join reuses it and is refused because two
        // players already fill the lobby.
        Assert.Contains("The lobby is full", Run("click Lobbying JoinLobby"));
        Assert.Contains("No lobby with code NOPE", Run("type Lobbying NOPE", "click Lobbying JoinLobby"));
        As("guest", "Login");
        // The test holds the same lobby object, so the guest's leave shows in its Players list.
        Assert.Equal(2, lobby.Players.Count);
        Run("click Lobbying LeaveLobby");
        Assert.Single(lobby.Players);
        As("host", "Login");
        Run("click Lobbying DeleteLobby");
        Assert.False(Shown("DeleteLobbyButton"));
        // Once the lobby is deleted, no heartbeat is sent in 30 seconds.
        Assert.DoesNotContain("Heartbeat", Run("wait 30"));
    }
}
