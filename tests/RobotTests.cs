/*
 * Checks what Arena spawns for each role. It covers the network player's team, the robot's spawn
 * point and scale, the role model inside it, and its health, ammo, heat limit and movement script.
 * Extra network players are instantiated directly to see how teams alternate.
 */
using System.Linq;
using Photon.Pun;
using UnityEngine;
using Xunit;
using static Play;

public class RobotTests
{
    [Fact]
    public void NetworkPlayerGetsTeamOneAndTheRobotSpawnsAtItsPoint()
    {
        Arena(1);
        Assert.Equal(1, Game.Find("PhotonNetworkPlayer(Clone)").GetComponent<PhotonPlayer>().myTeam);
        Assert.Equal(2, gamesetup.GS.teamnum);
        // The role 1 robot stands at the origin, 0.5 up.
        Assert.Equal(new Vector3(0, 0.5f, 0), Robot.transform.position);
    }

    [Theory]
    [InlineData(Role.REPORTER, "OtherRail0", "OtherRail0")]
    [InlineData(Role.GUARD, "OtherSPP1", "SPP1")]
    [InlineData(Role.ENGINEER, "Missilo0", "Missilo1")]
    [InlineData(5, "OtherSPP0", "SPP0")]
    public void TeamsAlternateAndEachRoleSpawnsAtItsTeamsPoint(int role, string teamOnePoint, string teamTwoPoint)
    {
        Arena(role);
        // Two more network players make three in all, taking teams 1, 2, 1 in turn.
        PhotonNetwork.Instantiate("PhotonPrefabs/PhotonNetworkPlayer", Vector3.zero, Quaternion.identity, 0);
        PhotonNetwork.Instantiate("PhotonPrefabs/PhotonNetworkPlayer", Vector3.zero, Quaternion.identity, 0);
        Do("wait 0.1");
        PhotonPlayer[] players = Engine.Live().Select(go => go.GetComponent<PhotonPlayer>()).Where(p => p != null).ToArray();
        Assert.Equal(new[] { 1, 2, 1 }, players.Select(p => p.myTeam));
        // The third player, again on team one, spawns at the x of this role's team-one point. The
        // second, on team two, spawns at the z of its point.
        Assert.Equal(At(teamOnePoint).x, players[2].myAvatar.transform.position.x);
        Assert.Equal(At(teamTwoPoint).z, players[1].myAvatar.transform.position.z);
        // Only REPORTER robots are scaled to 0.3.
        Assert.Equal(role == Role.REPORTER ? 0.3f : 1f, players[0].myAvatar.transform.localScale.x);
    }

    [Fact]
    public void SpectatorGetsAPlainViewAtTheFirstSpawnPoint()
    {
        Arena(Role.SPECTATOR);
        // A spectator gets no robot, only a Spectator object placed at SPP0.
        Assert.Null(Robot);
        Assert.Equal(At("SPP0"), At("Spectator(Clone)"));
    }

    [Fact]
    public void RoleModelSpawnsInsideTheRobotAndSetsItsValues()
    {
        Arena(3);
        AvatarSetup setup = Robot.GetComponent<AvatarSetup>();
        Assert.Equal("Role3(Clone)", setup.mychar.name);
        // The model is parented under the robot, and role 3 gets 300 for both health and heat
        // limit, with no ammo until V.
        Assert.Equal(Robot.transform, setup.mychar.transform.parent);
        Assert.Equal(300, setup.maxHP);
        Assert.Equal(300, setup.CooldownLimit);
        Assert.Equal("300", Text("HP"));
        Assert.Equal("0", Text("Ammo"));
    }

    /// <summary>
    /// Each row gives the role, max HP, starting SetupAmmo, heat limit and enabled mover. Role 3,
    /// with its 300 limit, is checked above.
    /// </summary>
    [Theory]
    [InlineData(0, 600, 500, 240, "rail")]
    [InlineData(1, 200, 0, 240, "walk")]
    [InlineData(2, 100, 500, 240, "drone")]
    [InlineData(4, 500, 0, 240, "walk")]
    [InlineData(5, 150, 0, 240, "walk")]
    [InlineData(6, 1000, 10, 240, "none")]
    public void EachRoleHasItsHealthAmmoHeatLimitAndMover(int role, int hp, int ammo, int limit, string mover)
    {
        Arena(role);
        AvatarSetup setup = Robot.GetComponent<AvatarSetup>();
        Assert.Equal(hp, setup.maxHP);
        Assert.Equal(ammo, Com.SetupAmmo);
        Assert.Equal(limit, setup.CooldownLimit);
        // At most one of the three movers is on, and role 6 has none.
        Assert.Equal(mover == "walk", Robot.GetComponent<Playermovement>().enabled);
        Assert.Equal(mover == "rail", Robot.GetComponent<betterrailscript>().enabled);
        Assert.Equal(mover == "drone", Robot.GetComponent<Dronemove>().enabled);
    }
}
