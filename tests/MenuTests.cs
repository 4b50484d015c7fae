/*
 * Checks the menu's Photon matchmaking, the delayed-start countdown, the saved role and the chat
 * channel panel. After each scripted step it reads the console log, the scene name and the room
 * state. Tests that set MultiplayerSettings.multiplayerSetting.delayStart true stay in the menu
 * until others join. Arena does not set it, and its arena loads one second after Start.
 */
using System.Linq;
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void StartLooksForAMatchCreatesARoomAndCancelLeavesIt()
    {
        Start();
        Do("set MultiplayerSettings.multiplayerSetting.delayStart true", "wait 0.1");
        Assert.Contains("Connected", Log);
        Do("click Start", "wait 0.1");
        Assert.Contains("Looking for match...", Log);
        // With no room open the join fails, so a new room with four places is created, its name
        // starting with "Room".
        Assert.Contains("Failed to join", Log);
        Assert.Null(Game.Find("Start"));
        Assert.StartsWith("Room", PhotonNetwork.CurrentRoom.Name);
        Assert.Equal(4, PhotonNetwork.CurrentRoom.MaxPlayers);
        // Cancel leaves the room and brings back the Start button.
        Do("click Cancel", "wait 0.1");
        Assert.Contains("Cancelled looking for match.", Log);
        Assert.Null(Game.Find("Cancel"));
        Assert.NotNull(Game.Find("Start"));
        Assert.Null(PhotonNetwork.CurrentRoom);
    }

    [Fact]
    public void StartJoinsAnOpenRoomWhenThereIsOne()
    {
        Start();
        // Bob is already in a room when Start is clicked. The local player, nicknamed "2", joins
        // that room and is not master client.
        Do("join Bob", "set MultiplayerSettings.multiplayerSetting.delayStart true", "wait 0.1", "click Start", "wait 0.1");
        Assert.DoesNotContain("Failed to join", Log);
        Assert.Equal(new[] { "Bob", "2" }, PhotonNetwork.PlayerList.Select(p => p.NickName));
        Assert.False(PhotonNetwork.IsMasterClient);
    }

    [Fact]
    public void JoinedRoomLoadsTheArenaWithOneNetworkPlayer()
    {
        Arena(1);
        Assert.Contains("Joined!", Log);
        Assert.Equal("1", PhotonNetwork.NickName);
        Assert.Equal("Arena", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Count("PhotonNetworkPlayer(Clone)"));
        // The three setup objects together must number exactly three in the arena.
        Assert.Equal(1, Count("MultiplayerSettings") + Count("Playerinfo") + Count("Phoom") - 2);
    }

    [Fact]
    public void DelayedStartWaitsForAnotherPlayerThenCountsDown()
    {
        Start();
        Do("set MultiplayerSettings.multiplayerSetting.delayStart true", "wait 0.1", "click Start", "wait 3");
        // Ann leaves within a second, and eleven more seconds alone never leave the menu.
        Do("join Ann", "wait 1", "leave Ann", "wait 11");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        // Bob's join starts a countdown: the scene is still Menu at 9.8 s and Arena by 10.2 s.
        Do("join Bob", "wait 9.8");
        Assert.Contains("Someone else joined", Log);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Do("wait 0.4");
        Assert.Equal("Arena", SceneManager.GetActiveScene().name);
        Do("leave Bob", "wait 0.1");
        // The log joins the leaver's nickname to "ragequit." with no space.
        Assert.Contains("Bobragequit.", Log);
    }

    [Fact]
    public void FullRoomClosesAndStartsAfterSixSeconds()
    {
        Start();
        Do("set MultiplayerSettings.multiplayerSetting.delayStart true", "wait 0.1", "click Start", "wait 0.1");
        // With the local player, only three of the five joins fit under MaxPlayers 4. The full
        // room closes, and the arena loads between 5.8 and 6.2 s later.
        Do("join Bob", "join Carl", "join Dan", "join Eve", "join Fay", "wait 5.8");
        Assert.Equal(4, PhotonNetwork.PlayerList.Length);
        Assert.False(PhotonNetwork.CurrentRoom.IsOpen);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Do("wait 0.4");
        Assert.Equal("Arena", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ChosenRoleIsSavedForTheNextStart()
    {
        Start();
        Do("wait 0.1");
        Assert.Equal(0, Playerinfo.PI.role);
        // Start has deleted playerprefs.txt, so MyChar reads 0.
        Assert.Equal(0, PlayerPrefs.GetInt("MyChar"));
        Do("click Role4");
        // keepPrefs keeps the file, so the role 4 picked before the restart comes back.
        Start(keepPrefs: true);
        Do("wait 0.1");
        Assert.Equal(4, Playerinfo.PI.role);
    }

    [Fact]
    public void ChannelButtonShowsItsChannelAndTheAppIdWarningFollowsTheSettings()
    {
        Start();
        Do("wait 0.1");
        Assert.Equal("Region", Text("ChannelName"));
        Assert.Contains("WARNING", Text("ChatWarningText"));
        // Setting AppIdChat to abc clears the warning text.
        Do("click Channel", "set PhotonNetwork.PhotonServerSettings.AppSettings.AppIdChat abc", "wait 0.1");
        Assert.Equal("Region", Text("CurrentChannel"));
        Assert.Equal("", Text("ChatWarningText"));
    }
}
