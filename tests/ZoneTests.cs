/*
 * Moves robots into arena zones and checks healing, ammo stocking, the island lift and the ammo
 * transfer. It also checks the match clock and the gate that logs a passing robot. Positions come
 * from timed W and S holds from the spawn point, so the waits decide where the robot ends up.
 */
using UnityEngine;
using Xunit;
using static Play;

public class ZoneTests
{
    [Fact]
    public void RegenHealsUpToMaxHpAndStocksAmmo()
    {
        Arena(5);
        Fire("42mm", Robot.transform.position + new Vector3(0, 0, 1), new Vector3(0, 0, -20));
        // A 42mm takes role 5 from 150 to 50, and two seconds of W reach the regen zone.
        Do("wait 0.5", "hold W", "wait 2", "release W");
        Assert.Equal("\n Press O to stock some ammo", Text("RunicTimer"));
        Do("wait 1.5");
        // 1.5 s later, healing is under way but not finished.
        Assert.InRange(Com.currentHealth, 50, 149);
        Do("press O", "wait 5.1");
        // Healing stops at the max of 150, and O stocks 500 ammo.
        Assert.Equal(150, Com.currentHealth);
        Assert.Equal("500", Text("Ammo"));
        Do("hold S", "wait 3", "release S");
        Assert.Equal(" ", Text("RunicTimer"));
        // Out of the zone, a 42mm from behind takes 100 again, and nothing heals it back within
        // two seconds.
        Fire("42mm", Robot.transform.position + new Vector3(0, 0, -1), new Vector3(0, 0, 20));
        Do("wait 2");
        Assert.Equal("50", Text("HP"));
    }

    [Fact]
    public void GuardRidesTheIslandUpAndTakesAmmoOnTop()
    {
        Arena(4);
        Do("hold W", "wait 4", "release W", "press U");
        Assert.Equal("Just imagine it's going up. \n Give it 7 seconds.", Text("GameText"));
        Do("press Mouse0", "wait 7.1");
        // 7.1 s after the lift text, the robot stands at the x of IslandTop.
        Assert.Equal(At("IslandTop").x, At("PlayerAvatar(Clone)").x);
        Assert.Equal("\n Press U to get large bullets.", Text("GameText"));
        Do("press U", "wait 0.1");
        int ammo = Com.SetupAmmo;
        Do("press Mouse0", "wait 3");
        // On top, one shot costs 1 and three seconds add 8.
        Assert.Equal(ammo - 1 + 8, Com.SetupAmmo);
        Assert.DoesNotContain("Exception", Log);
        Do("hold W", "wait 2", "release W", "wait 3");
        Assert.Equal("", Text("GameText"));
        // Leaving the top clears the text and adds nothing more, so ammo stays at ammo + 7.
        Assert.Equal(ammo + 7, Com.SetupAmmo);
    }

    [Fact]
    public void TransferZoneGivesTheHeroAmmoAndTakesItFromOthers()
    {
        Arena(3);
        Do("press U", "wait 0.02");
        // Role 3 gains 23 from 0. Role 0 loses 23 from its 500, leaving 477.
        Assert.Equal("23", Text("Ammo"));
        Arena(0);
        Do("press U", "wait 0.02");
        Assert.Equal("477", Text("Ammo"));
    }

    [Fact]
    public void MatchClockCountsWarmUpThenThreeAndSevenMinutes()
    {
        Arena(1);
        TextMesh clock = Game.Find("Clock").GetComponent<TextMesh>();
        // The red warm-up count shows 4. White 179 starts a 180 s stage, and 419 starts the next
        // one after 180 s more.
        Assert.Equal("4", clock.text);
        Assert.Equal(Color.red, clock.color);
        Do("wait 5");
        Assert.Equal("179", clock.text);
        Assert.Equal(Color.white, clock.color);
        Do("wait 180");
        Assert.Equal("419", clock.text);
    }

    [Fact]
    public void NameplateShowsTheNicknameAndTheGateSeesTheRobot()
    {
        Arena(1);
        Assert.Equal("1", Text("Nameplate"));
        // The nameplate carries PhotonView ID 351.
        Assert.Equal(351, Game.Find("Nameplate").GetComponent<Photon.Pun.PhotonView>().ViewID);
        Do("hold W", "wait 5", "release W");
        Assert.DoesNotContain("Yeet", Log);
        Do("hold W", "wait 1", "release W");
        // Only the sixth second of W brings the robot to the gate, which logs "Yeet".
        Assert.Contains("Yeet", Log);
    }
}
