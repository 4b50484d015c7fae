/*
 * Xunit tests that play the arena through the Play helpers. Each test starts with Arena and a
 * number, sends text commands such as press, hold, release, mouse, click and wait, and then checks
 * HUD texts, positions, camera settings, rune colors, and Photon and scene state. Movement checks
 * use ranges or three-decimal tolerances, so small float error does not fail them. Several tests
 * call Arena again partway through to check another setup.
 */
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

public class ArenaTests
{
    [Fact]
    public void HudKeysPauseCheatReloadAndDisconnect()
    {
        Arena(1);
        Do("press Escape");
        Assert.NotNull(Game.Find("PauseMenu"));
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Do("press Escape", "press Mouse0");
        Assert.Null(Game.Find("PauseMenu"));
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Do("press V", "wait 0.02");
        Assert.Equal("150", Text("Ammo"));
        Assert.Equal("190", Text("HP"));
        // P and L are held down together, and afterwards ammo and maximum HP both read 1000 and
        // double damage is on.
        Do("hold P L", "wait 0.02", "release P L", "wait 0.02");
        Assert.Equal("1000", Text("Ammo"));
        Assert.Equal(1000, Robot.GetComponent<AvatarSetup>().maxHP);
        Assert.True(Com.doubledamage);
        GameObject before = Robot;
        // before == null holds only once the old robot is destroyed, while Robot then gives its
        // replacement.
        Do("hold LeftBracket", "press RightBracket", "release LeftBracket", "wait 0.1");
        Assert.True(before == null && Robot != null);
        Do("press Escape", "click Disconnect", "wait 0.1");
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.False(PhotonNetwork.IsConnected && PhotonNetwork.CurrentRoom != null);
        // The three counts must add up to 3 after returning to the menu.
        Assert.Equal(1, Count("MultiplayerSettings") + Count("Playerinfo") + Count("Phoom") - 2);
    }

    [Fact]
    public void RobotWalksOnTheGroundRunsTurnsAndScopes()
    {
        Arena(1);
        Do("hold W", "wait 1", "release W");
        Assert.InRange(At("PlayerAvatar(Clone)").z, 1.9f, 2.1f);
        Assert.Equal(0.5f, At("PlayerAvatar(Clone)").y, 3);
        Do("hold W LeftShift", "wait 1", "release W LeftShift");
        // Walking covers about 2 units in one second; with LeftShift the next second adds about 4
        // more, ending near 6.
        Assert.InRange(At("PlayerAvatar(Clone)").z, 5.8f, 6.1f);
        Do("mouse 45 0", "mouse 0 -50");
        Assert.Equal(new Vector3(45, 90, 0).ToString(), Robot.transform.eulerAngles.ToString());
        Camera view = Game.Find("View").GetComponent<Camera>();
        // The right button cycles the zoom: field of view 15 with the scope shown, then 10, then
        // the scope goes away.
        Do("press Mouse1");
        Assert.Equal(15, view.fieldOfView);
        Assert.NotNull(Game.Find("Scope"));
        Do("press Mouse1");
        Assert.Equal(10, view.fieldOfView);
        Do("press Mouse1");
        Assert.Null(Game.Find("Scope"));
    }

    [Fact]
    public void RailDroneAndArtilleryMoveTheirOwnWay()
    {
        Arena(0);
        Do("hold A", "wait 2", "release A");
        Assert.InRange(At("PlayerAvatar(Clone)").x, 1.1f, 1.4f);
        Do("hold D", "wait 4", "release D");
        Assert.InRange(At("PlayerAvatar(Clone)").x, -4.2f, -3.9f);
        Arena(2);
        Vector3 start = At("PlayerAvatar(Clone)");
        Do("hold Q", "wait 1", "release Q");
        Assert.Equal(start.y + 1, At("PlayerAvatar(Clone)").y, 3);
        Do("hold W", "wait 1", "release W");
        Assert.Equal(start.z + 1, At("PlayerAvatar(Clone)").z, 3);
        Arena(3);
        Do("press G", "hold W", "wait 1", "release W");
        // eulerAngles.x lies in 0 to 360, so 300 to 330 is a tilt of 30 to 60 degrees the negative
        // way about x, while z stays 0.
        Assert.Equal(0, At("PlayerAvatar(Clone)").z);
        Assert.InRange(Robot.transform.eulerAngles.x, 300, 330);
    }

    [Fact]
    public void BulletsOnABasePlateTakeTheBasesHealthUntilGameOver()
    {
        Arena(0);
        Base target = Game.Find("Base2").GetComponent<Base>();
        Do("wait 2");
        Assert.Equal("4990", Text("Base2Label"));
        Assert.Equal(0, Count("17mm(Clone)"));
        Do("hold Mouse0", "wait 0.1", "release Mouse0", "wait 2");
        Assert.Equal("4980", Text("Base2Label"));
        // Each burst has taken 10 (4990 to 4980), so from 15 the next burst leaves 5 and the one
        // after drops below zero and ends the game.
        target.basehealth = 15;
        Do("hold Mouse0", "wait 0.1", "release Mouse0", "wait 2");
        Assert.Equal("5", Text("Base2Label"));
        Do("hold Mouse0", "wait 0.1", "release Mouse0", "wait 2");
        Assert.Equal("*_*", Text("Base2Label"));
        Assert.Equal("Game over.", Text("GameText"));
    }

    [Fact]
    public void FiveRuneHitsGiveDoubleDamageForSixtySeconds()
    {
        Arena(4);
        Do("mouse -45 0", "hold Mouse0", "wait 0.02", "release Mouse0", "wait 1");
        Assert.True(Com.doubledamage);
        Do("wait 3");
        Assert.Equal(Color.green, Game.Find("Rune1").GetComponent<MeshRenderer>().material.color);
        // That makes 1 + 3 + 57 = 61 seconds after the hit, just past sixty, so double damage has
        // run out.
        Do("wait 57");
        Assert.False(Com.doubledamage);
        Do("wait 3");
        Assert.Equal(Color.white, Game.Find("Rune5").GetComponent<MeshRenderer>().material.color);
        Do("hold Mouse0", "wait 0.02", "release Mouse0", "wait 1");
        Assert.True(Com.doubledamage);
    }

    [Fact]
    public void RuneIsCountedOnceAndNForcesIt()
    {
        Arena(4);
        Do("mouse -45 0", "hold Mouse0", "wait 0.5", "release Mouse0", "wait 0.24");
        Assert.Equal(Color.red, Game.Find("Rune1").GetComponent<MeshRenderer>().material.color);
        Assert.Equal(Color.white, Game.Find("Rune5").GetComponent<MeshRenderer>().sharedMaterial.color);
        Assert.False(Com.doubledamage);
        // Half a second of fire still leaves double damage off at 0.24 s after release and on by
        // 0.44 s.
        Do("wait 0.2");
        Assert.True(Com.doubledamage);
        Arena(1);
        Do("press N");
        Assert.True(Com.doubledamage);
    }
}
