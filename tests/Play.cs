/*
 * Shared helpers the test classes import with using static. They start a scene, send scripted
 * input lines, and read text, positions and object counts from the running game. Console output is
 * captured into one static writer per Start, which is why the assembly turns off parallel test
 * runs.
 */
using System.IO;
using System.Linq;
using Photon.Pun;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game through the start's own scenes and reads what the player would see.
static class Play
{
    static StringWriter log;

    /// <summary>
    /// Everything written to console out and error since the last Start.
    /// </summary>
    public static string Log { get { return log.ToString(); } }
    public static GameObject Robot { get { return Game.Find("PlayerAvatar(Clone)"); } }
    public static AvatarCom Com { get { return Robot.GetComponent<AvatarCom>(); } }

    public static void Start(string scene = "Menu", bool keepPrefs = false)
    {
        if (!keepPrefs)
        {
            // Removing the prefs file makes every test begin with default saved values, such as
            // role 0.
            File.Delete("playerprefs.txt");
        }
        System.Console.SetOut(log = new StringWriter());
        System.Console.SetError(log);
        Game.Start(scene);
    }

    public static void Arena(int role)
    {
        Start();
        // One second after Start, the arena is loaded with the robot of that role.
        Do("click Role" + role, "wait 0.1", "click Start", "wait 1");
    }

    public static void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            // Each line must return an empty string, so a command that fails stops the test at
            // that step.
            Assert.Equal("", Game.Do(line));
        }
    }

    public static string Text(string name)
    {
        GameObject found = Game.Find(name);
        // UI Text is read first, then a 3D TextMesh such as the arena clock's.
        return found.GetComponent<Text>()?.text ?? found.GetComponent<TextMesh>().text;
    }

    public static Vector3 At(string name)
    {
        return Game.Find(name).transform.position;
    }

    public static int Count(string name)
    {
        // Names are matched exactly, so spawned copies need their "(Clone)" suffix.
        return Engine.Live().Count(go => go.name == name);
    }

    public static void Click(int times)
    {
        for (int i = 0; i < times; i++)
        {
            // The 0.02 s wait after each press gives the game frames to handle it before the next
            // one.
            Do("press Mouse0", "wait 0.02");
        }
    }

    public static GameObject Fire(string prefab, Vector3 from, Vector3 velocity)
    {
        GameObject bullet = Object.Instantiate(Resources.Load(prefab) as GameObject, from, Quaternion.identity);
        bullet.GetComponent<Rigidbody>().velocity = velocity;
        // A 17mm gets AD 10 and any other prefab 100. CombatTests expects a 17mm to take 10 HP.
        bullet.GetComponent<bulletinfo>().AD = prefab == "17mm" ? 10 : 100;
        return bullet;
    }
}
