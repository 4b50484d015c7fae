/*
 * Loads the Practice scene directly and checks its timed target round and the heat-limited
 * practice gun. It also checks the missile, the keyboard-driven movers and the engineer bar that
 * ends the Photon connection. The lmao component on PracticeTimer holds the counts the tests
 * compare against.
 */
using Photon.Pun;
using UnityEngine;
using Xunit;
using static Play;

public class PracticeTests
{
    [Fact]
    public void StarStartsFifteenSecondsOfCountedShots()
    {
        Start("Practice");
        Do("click Star", "wait 0.1");
        Assert.Null(Game.Find("Star"));
        Game.Find("Target0").transform.position = new Vector3(4.5f, 1, -3.5f);
        // With Target0 moved into the aim, holding Mouse0 for one second fires ten bullets, and at
        // least one of them hits and moves it.
        Do("mouse 22.5 0", "hold Mouse0", "wait 1", "release Mouse0", "wait 0.02");
        Assert.NotEqual(new Vector3(4.5f, 1, -3.5f), At("Target0"));
        lmao timer = Game.Find("PracticeTimer").GetComponent<lmao>();
        Assert.InRange(timer.boxhit, 1, 10);
        Assert.Contains("Boxes hit: " + timer.boxhit + "\n Bullets used:10", Text("Timer"));
        // Since the Star click, 0.1 + 1 + 0.02 + 13.7 = 14.82 s have passed, so the round is still
        // running. 0.3 s later it is past 15 s and the Star is back.
        Do("wait 13.7");
        Assert.Null(Game.Find("Star"));
        Do("wait 0.3");
        // Accuracy is boxhit out of ten bullets, so 3 hits shows "30% ".
        Assert.Contains("Accuracy: " + timer.boxhit * 10 + "% ", Text("Timer"));
        Assert.NotNull(Game.Find("Star"));
    }

    [Fact]
    public void PracticeGunSpendsItsHeatBudgetOnMouseAndSpaceButFFiresFreely()
    {
        Start("Practice");
        lmao timer = Game.Find("PracticeTimer").GetComponent<lmao>();
        Do("click Star", "hold Mouse0", "wait 5");
        // After five seconds of held fire the heat slider sits low, at 0..39. The fire rate then
        // drops from ten a second to three to five.
        Assert.InRange(Game.Find("GunHeat").GetComponent<UnityEngine.UI.Slider>().value, 0, 39);
        float shots = timer.totalbullets;
        Do("wait 1", "release Mouse0");
        Assert.InRange(timer.totalbullets - shots, 3, 5);
        shots = timer.totalbullets;
        // Space draws on the same heat budget at the same limited rate.
        Do("hold Space", "wait 1", "release Space");
        Assert.InRange(timer.totalbullets - shots, 3, 5);
        // F still fires a 42mm after the heat is spent.
        Do("hold F", "wait 0.1", "release F");
        Assert.Equal(1, Count("42mm(Clone)"));
    }

    [Fact]
    public void MissileFliesAlongItsPathAndGoesWhenItHits()
    {
        Start("Practice");
        Do("wait 0.1", "press L", "wait 0.1");
        GameObject missile = Game.Find("MIsil(Clone)");
        Vector3 velocity = missile.GetComponent<Rigidbody>().velocity;
        // A cross product near zero means the velocity lies along the missile's forward axis.
        Assert.True(Vector3.Cross(velocity.normalized, missile.transform.forward).magnitude < 1e-3f);
        Do("wait 1");
        // Unity's overloaded == treats the destroyed missile as null after its hit.
        Assert.True(missile == null);
    }

    [Fact]
    public void PracticeMoversAnswerTheirKeys()
    {
        Start("Practice");
        Do("wait 0.1");
        Vector3 ball = At("Ball"), walker = At("Walker"), orbiter = At("Orbiter"), car = At("Car");
        Do("hold W", "wait 1", "release W");
        // One second of W moves Ball, Walker and Car each more than a unit along z.
        Assert.True(At("Ball").z > ball.z + 1 && At("Walker").z > walker.z + 1 && At("Car").z > car.z + 1);
        Do("press P", "press Space", "wait 0.02");
        // P turns the Ball to yaw 180, and Space lifts Ball and Walker.
        Assert.Equal(180, Game.Find("Ball").transform.eulerAngles.y, 3);
        Assert.True(At("Ball").y > ball.y && At("Walker").y > walker.y);
        car = At("Car");
        Do("hold S", "wait 0.5", "release S", "hold Q", "wait 0.5", "release Q");
        // S reverses the Car and Q turns its forward toward negative x. A second of E turns it
        // past to positive x.
        Assert.True(At("Car").z < car.z - 0.5f && Game.Find("Car").transform.forward.x < -0.1f);
        Do("hold E", "wait 1", "release E");
        Assert.True(Game.Find("Car").transform.forward.x > 0.1f);
        walker = At("Walker");
        Do("hold W LeftShift", "wait 1", "release LeftShift", "wait 1", "release W");
        // A second with LeftShift and then a second without should add 6.6 + 6 = 12.6 units,
        // checked to one decimal.
        Assert.Equal(walker.z + 6.6f + 6, At("Walker").z, 1);
        Do("hold J", "mouse 45 0", "release J");
        // J with a 45-unit mouse move keeps FLModel on FL and leaves the Car at yaw 90.
        Assert.Equal(At("FL"), At("FLModel"));
        Assert.Equal(90, Game.Find("Car").transform.eulerAngles.y, 3);
        // The Orbiter moves but keeps its distance to OrbitCentre.
        Assert.Equal((orbiter - At("OrbitCentre")).magnitude, (At("Orbiter") - At("OrbitCentre")).magnitude, 3);
        Assert.NotEqual(orbiter, At("Orbiter"));
        // GimbalCamera follows the Ball at 2 up and 4 back along z.
        Assert.Equal(At("Ball") + new Vector3(0, 2, -4), At("GimbalCamera"));
        Assert.NotEqual(Quaternion.identity, Game.Find("Pedals").transform.rotation);
    }

    [Fact]
    public void EngineerBarLosesTenPerSpaceAndDisconnectsBelowZero()
    {
        Start("Practice");
        // Connecting first lets the test see the disconnect.
        PhotonNetwork.ConnectUsingSettings();
        Do("wait 0.1");
        Assert.Equal(100, Game.Find("EngineerHealth").GetComponent<UnityEngine.UI.Slider>().value);
        Do("press Space", "wait 0.02");
        Assert.Equal(90, Game.Find("EngineerHealth").GetComponent<UnityEngine.UI.Slider>().value);
        Assert.True(PhotonNetwork.IsConnected);
        // Ten more presses take the bar from 90 to -10, below zero, which disconnects.
        for (int i = 0; i < 10; i++)
        {
            Do("press Space", "wait 0.02");
        }
        Assert.False(PhotonNetwork.IsConnected);
    }
}
