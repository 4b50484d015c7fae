/*
 * Runs the arena through Play as a chosen role and checks firing. It covers shell heat and ammo,
 * the prefab each role spawns, overheating, and what incoming bullets do to health and respawn.
 * Each Arena call restarts from the menu, so one test can check several roles in turn.
 */
using UnityEngine;
using Xunit;
using static Play;

public class CombatTests
{
    [Fact]
    public void HeroFiresShellsThatHeatTheBarrelAndTheMasterCountsTheStart()
    {
        Arena(3);
        Assert.Equal("5", Text("GameText"));
        // For role 3, V changes HP from 300 to 290 and Ammo from 0 to 150; RobotTests checks the
        // 300 and 0 before it.
        Do("press V", "wait 0.02");
        Assert.Equal("150", Text("Ammo"));
        Assert.Equal("290", Text("HP"));
        Click(1);
        Assert.Equal(100, Game.Find("42mm(Clone)").GetComponent<bulletinfo>().AD);
        // Magnitude is compared to three decimal places, so the shell must leave at 20 units per
        // second.
        Assert.Equal(20, Game.Find("42mm(Clone)").GetComponent<Rigidbody>().velocity.magnitude, 3);
        Assert.Equal("100", Text("Heat"));
        Assert.Equal("149", Text("Ammo"));
        // Five seconds cool the 100 heat of one shot back to 0 and clear the start text that
        // showed "5".
        Do("wait 5");
        Assert.Equal("0", Text("Heat"));
        Assert.Equal("", Text("GameText"));
    }

    [Fact]
    public void FireRulesFollowTheRole()
    {
        Arena(2);
        // Role 2 starts with 500 ammo, so five shells in 0.9 s of held Space leave 495. The 3 s
        // wait lets the start text pass first.
        Do("wait 3", "hold Space", "wait 0.9", "release Space");
        Assert.Equal(5, Count("17mm(Clone)"));
        Assert.Equal(495, Com.SetupAmmo);
        Arena(1);
        Do("wait 3", "hold Mouse0", "wait 0.9", "release Mouse0");
        // Role 1 starts with 0 ammo, so holding Mouse0 spawns nothing.
        Assert.Equal(0, Count("17mm(Clone)"));
        Arena(4);
        Do("wait 3", "hold Mouse0", "wait 0.9", "release Mouse0");
        Assert.Equal(5, Count("17mm(Clone)"));
        Arena(6);
        Do("wait 3");
        Click(1);
        // Role 6 fires one MIsil and no 17mm shells.
        Assert.Equal(1, Count("MIsil(Clone)"));
        Assert.Equal(0, Count("17mm(Clone)"));
        Arena(3);
        // After V, pressing F switches role 3 from 42mm shells to a 17mm.
        Do("wait 3", "press V", "press F", "wait 0.02");
        Click(1);
        Assert.Equal(1, Count("17mm(Clone)"));
        Assert.Equal(0, Count("42mm(Clone)"));
    }

    [Fact]
    public void OverheatCostsHealthAndTwiceTheLimitIsCapped()
    {
        Arena(3);
        Do("press V", "wait 0.02");
        // Two shots of 100 heat each push cooldownLimit into 160..200 without costing health. Two
        // more overheat and take some of the 290.
        Click(2);
        Assert.InRange(Com.cooldownLimit, 160, 200);
        Assert.Equal(290, Com.currentHealth);
        Click(2);
        Assert.True(Com.currentHealth < 290);
        Arena(3);
        Do("press V", "wait 0.02");
        Click(7);
        // Seven clicks stop at 600, twice the 300 limit of role 3.
        Assert.Equal(600, Com.cooldownLimit);
    }

    [Fact]
    public void BulletTakesItsDamageAndAtZeroTheRobotWaitsFiveSeconds()
    {
        Arena(5);
        // Role 5 has 150 HP. A 17mm fired from 1 unit in front, toward the robot, takes 10,
        // leaving 140.
        Fire("17mm", Robot.transform.position + new Vector3(0, 0, 1), new Vector3(0, 0, -20));
        Do("wait 0.1");
        Assert.Equal("140", Text("HP"));
        Assert.Equal(140, Game.Find("HealthBar").GetComponent<UnityEngine.UI.Slider>().value);
        Assert.Equal(Color.red, Game.Find("Role5(Clone)").GetComponent<MeshRenderer>().sharedMaterial.color);
        Fire("42mm", Robot.transform.position + new Vector3(0, 0, 1), new Vector3(0, 0, -20));
        // Two 42mm shots of 100 each take the remaining 140 below zero, so ded is set.
        Fire("42mm", Robot.transform.position + new Vector3(0, 0, 1), new Vector3(0, 0, -20));
        Do("wait 0.1");
        Assert.Equal(Color.black, Game.Find("Role5(Clone)").GetComponent<MeshRenderer>().material.color);
        Assert.True(Com.ded);
        // While dead, held W does not move the robot, and the text counts down from five seconds.
        Do("hold W", "wait 1");
        Assert.Equal("0 Health, wait for 4 seconds", Text("GameText"));
        Assert.Equal(0, Robot.transform.position.z);
        Do("wait 3");
        Assert.Equal("0 Health, wait for 1 second", Text("GameText"));
        Do("wait 1.5");
        Assert.Equal("", Text("GameText"));
        // After the wait, HP is back to the full 150 and W, still held, moves the robot again.
        Assert.Equal("150", Text("HP"));
        Assert.True(Robot.transform.position.z > 0.5f);
    }

    [Fact]
    public void SlowBulletDoesNoHarm()
    {
        Arena(5);
        // At 3 units per second the bullet reaches the robot, but HP stays 150.
        Fire("17mm", Robot.transform.position + new Vector3(0, 0, 0.5f), new Vector3(0, 0, -3));
        Do("wait 0.5");
        Assert.Equal("150", Text("HP"));
    }
}
