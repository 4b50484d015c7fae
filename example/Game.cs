// The engine's part of the start: the scenes Menu (0), Arena (1) and Practice (2) and the prefabs, built in code
// with blank placeholders for art and every script's fields wired as the inspector would, and the player's commands.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Photon.Pun;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Game
{
    /// <summary>
    /// Role prefabs Role0 to Role6, filled by Prefabs and handed to Playerinfo.allroles in Menu, so
    /// Prefabs must run before the Menu scene is built; until then it is null.
    /// </summary>
    static GameObject[] roles;

    /// <summary>
    /// Order matters. Reset clears what a previous start left behind. The prefabs are built before
    /// any scene, so scene code can refer to them and to roles. Only then are the three scene
    /// builders registered by name and the requested one loaded.
    /// </summary>
    public static void Start(string scene)
    {
        Engine.Reset();
        Prefabs();
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("Arena", Arena);
        Engine.AddScene("Practice", Practice);
        Engine.Load(scene);
    }

    /// <summary>
    /// The position is set while the object has no parent, and SetParent keeps world position, so
    /// x, y and z are world coordinates. In Robot the avatar sits at the origin, so Make("View", 0,
    /// 0.4f, 0, t) also ends up 0.4 above it locally.
    /// </summary>
    static GameObject Make(string name, float x = 0, float y = 0, float z = 0, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, z);
        if (parent != null)
        {
            go.transform.SetParent(parent);
        }
        return go;
    }

    /// <summary>
    /// Extension form of AddComponent, so construction can chain, as in
    /// Make(...).Add&lt;Text&gt;().
    /// </summary>
    static T Add<T>(this GameObject go) where T : Component, new()
    {
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Adds a box collider of the given full size; trigger chooses between an overlap zone and a
    /// solid body.
    /// </summary>
    static BoxCollider Box(this GameObject go, float x, float y, float z, bool trigger)
    {
        BoxCollider box = go.Add<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return box;
    }

    static Text Label(string name, Transform parent = null)
    {
        return Make(name, parent: parent).Add<Text>();
    }

    static Slider Bar(string name, float max, Transform parent = null)
    {
        Slider bar = Make(name, parent: parent).Add<Slider>();
        bar.maxValue = max;
        return bar;
    }

    /// <summary>
    /// Click looks buttons up by object name, so the name given here is what a click command must
    /// use.
    /// </summary>
    static GameObject Button(string name, UnityEngine.Events.UnityAction onClick, Transform parent = null)
    {
        GameObject go = Make(name, parent: parent);
        go.Add<Button>().onClick.AddListener(onClick);
        return go;
    }

    /// <summary>
    /// Each call makes its own material, named after the object and coloured (r, g, b) with alpha
    /// 1; Show reads that colour back.
    /// </summary>
    static MeshRenderer Model(this GameObject go, float r, float g, float b)
    {
        MeshRenderer renderer = go.Add<MeshRenderer>();
        renderer.sharedMaterial = new Material { name = go.name, color = new Color(r, g, b) };
        return renderer;
    }

    /// <summary>
    /// Only non-public instance fields are searched, so a public or misspelt name makes GetField
    /// return null and SetValue throw NullReferenceException. It is used for the private fields the
    /// inspector would fill.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    static void Prefabs()
    {
        // Two bullet kinds that differ only in name, tag and cube size: 17mm is tagged bullets
        // with a 0.1 trigger box, and 42mm is tagged bigbullets with 0.2. Gravity is off on both.
        foreach (var (name, tag, size) in new[] { ("17mm", "bullets", 0.1f), ("42mm", "bigbullets", 0.2f) })
        {
            GameObject bullet = Make(name);
            bullet.tag = tag;
            bullet.Add<Rigidbody>().useGravity = false;
            bullet.Box(size, size, size, true);
            bullet.Add<bulletinfo>();
            Engine.AddPrefab(bullet, name);
        }
        // The missile is registered under the exact spelling MIsil, which any lookup must match.
        GameObject missile = Make("MIsil");
        missile.Add<Rigidbody>();
        missile.Box(0.2f, 0.2f, 0.2f, false);
        missile.Add<MissileBehaviour>();
        Engine.AddPrefab(missile, "MIsil");

        // Seven white role prefabs, registered without an explicit name.
        roles = new GameObject[7];
        for (int i = 0; i < roles.Length; i++)
        {
            roles[i] = Make("Role" + i);
            roles[i].Model(1, 1, 1);
            Engine.AddPrefab(roles[i]);
        }

        // The networked prefabs each carry a PhotonView and are registered under PhotonPrefabs/
        // paths rather than bare names.
        GameObject player = Make("PhotonNetworkPlayer");
        player.Add<PhotonView>();
        player.Add<PhotonPlayer>();
        Engine.AddPrefab(player, "PhotonPrefabs/PhotonNetworkPlayer");
        GameObject spectator = Make("Spectator");
        spectator.Add<PhotonView>();
        spectator.Add<Camera>();
        Engine.AddPrefab(spectator, "PhotonPrefabs/Spectator");
        Engine.AddPrefab(Robot(), "PhotonPrefabs/PlayerAvatar");
    }

    static GameObject Robot()
    {
        // Every child below is created while the avatar is still at the origin, so the numbers
        // passed to Make are offsets from the avatar: HUD text 1.5 up, nameplate 1.2 up, camera
        // 0.4 up, barrel 0.1 up and 0.3 forward.
        GameObject robot = Make("PlayerAvatar");
        Transform t = robot.transform;
        robot.tag = "Avatar";
        robot.Add<PhotonView>();
        robot.Add<CharacterController>().size = new Vector3(0.5f, 1, 0.5f);
        AvatarSetup setup = robot.Add<AvatarSetup>();
        robot.Add<Playermovement>().movespeed = 2;
        // Of the three movement scripts, only Playermovement starts enabled; the rail and drone
        // scripts are added switched off.
        betterrailscript rail = robot.Add<betterrailscript>();
        rail.enabled = false;
        rail.gravity = 20;
        robot.Add<Dronemove>().enabled = false;
        camerafollow follow = robot.Add<camerafollow>();
        follow.target = t;
        AvatarCom com = robot.Add<AvatarCom>();
        com.bulletspeed = 20;
        com.attackspeed = 5;
        // Four materials in a fixed order: Team1 = 0, Team2 = 1, Hit = 2, Mine = 3. Only Hit,
        // index 2, is given a colour (red).
        com.NolagMatArr = new[] { "Team1", "Team2", "Hit", "Mine" }.Select(n => new Material { name = n }).ToArray();
        com.NolagMatArr[2].color = Color.red;
        robot.Add<ArtilleryMode>();

        Transform hud = Make("HUD", parent: t).transform;
        // HUD widgets are children of the avatar, so each spawned avatar gets its own; the health
        // bar tops out at 100 and the heat bar at 600.
        com.HPB = Label("HP", hud);
        com.healthbar = Bar("HealthBar", 100, hud);
        com.healthcolour = Make("HealthColour", parent: hud).Add<Image>();
        com.Cooldowntext = Label("Heat", hud);
        com.CooldownBar = Bar("HeatBar", 600, hud);
        com.AmmoText = Label("Ammo", hud);
        com.Gametext = Label("GameText", hud);
        com.runicTimer = Make("RunicTimer", 0, 1.5f, 0, t).Add<TextMesh>();
        // The Disconnect button is wired while the pause menu is still active, and then the menu
        // is hidden; pauseUI is private, hence Set.
        GameObject pause = Make("PauseMenu", parent: t);
        com.Disconnect = Make("Disconnect", parent: pause.transform).Add<Button>();
        pause.SetActive(false);
        Set(com, "pauseUI", pause);

        GameObject zone = Make("TransferZone", parent: t);
        // Trigger slightly wider than the character controller's 0.5 footprint, with its own
        // PhotonView.
        zone.Box(0.6f, 1, 0.6f, true);
        zone.Add<PhotonView>();
        zone.Add<canIgetsomebulletstonight>();
        GameObject plate = Make("Nameplate", 0, 1.2f, 0, t);
        plate.Add<TextMesh>();
        plate.Add<PhotonView>();
        plate.Add<EnemyNumberCoutner>();

        GameObject view = Make("View", 0, 0.4f, 0, t);
        // The chained assignment gives one Camera three roles: setup's camera, the normal view and
        // the zoom view.
        setup.cam = follow.PlayerView = follow.ZoomView = view.Add<Camera>();
        setup.AL = view.Add<AudioListener>();
        GameObject scope = Make("Scope", parent: view.transform);
        Set(follow, "Scope", scope);
        com.bulletorg = Make("Barrel", 0, 0.1f, 0.3f, t).transform;
        return robot;
    }

    static void Menu()
    {
        // Scene indices match Start's registration order, Menu 0 and Arena 1; at most four
        // players.
        MultiplayerSettings settings = Make("MultiplayerSettings").Add<MultiplayerSettings>();
        settings.maxPlayers = 4;
        settings.menuScene = 0;
        settings.multiScene = 1;
        Make("Playerinfo").Add<Playerinfo>().allroles = roles;
        MenuController menu = Make("MenuController").Add<MenuController>();
        // Eight buttons, Role0 to Role7: one per role prefab plus Role.SPECTATOR (7), which has no
        // prefab. role copies i because a for-loop variable is shared by every iteration, so
        // lambdas capturing i would all see 8.
        for (int i = 0; i <= 7; i++)
        {
            int role = i;
            Button("Role" + i, () => menu.OnSelectRole(role));
        }
        Photonlobbr lobby = Make("Lobby").Add<Photonlobbr>();
        // The lobby gets its Start and Cancel buttons; Cancel starts hidden.
        lobby.optionalstartbutton = Button("Start", lobby.OnStatrclick);
        lobby.optionalcancelbutton = Button("Cancel", lobby.OnCancel);
        lobby.optionalcancelbutton.SetActive(false);
        GameObject room = Make("Phoom");
        room.Add<PhotonView>();
        room.Add<Phoom>().startingTime = 10;

        // The chat labels are created free-standing and passed in; the channel selector starts on
        // Region.
        Make("ChatPanel").Add<ChatGui>().CurrentChannelText = Label("CurrentChannel");
        GameObject channel = Make("Channel");
        Label("ChannelName", channel.transform);
        channel.Add<ChannelSelector>().SetChannel("Region");
        Make("ChatWarning").Add<ChatAppIdCheckerUI>().Description = Label("ChatWarningText");
    }

    static void Arena()
    {
        // The solid floor is 1 thick and centred at y -0.5, so its top is at y 0 and objects
        // resting on it are centred at y 0.5.
        Make("Ground", 0, -0.5f, 0).Box(100, 1, 100, false);
        gamesetup setup = Make("GameSetup").Add<gamesetup>();
        setup.teamnum = 1;
        // Two spawn points per side, SPP at z 16 and otherSPP at z 0, each pair 3 apart on x; only
        // OtherSPP0 is turned 180 degrees about y.
        setup.SPP = new[] { Make("SPP0", 0, 0.5f, 16).transform, Make("SPP1", 3, 0.5f, 16).transform };
        setup.otherSPP = new[] { Make("OtherSPP0", 0, 0.5f, 0).transform, Make("OtherSPP1", 3, 0.5f, 0).transform };
        setup.otherSPP[0].rotation = Quaternion.Euler(0, 180, 0);
        setup.rails = new[] { Make("Rail0", 0, 0.5f, 13).transform };
        setup.otherrails = new[] { Make("OtherRail0", 0, 0.5f, -3).transform };
        setup.missilo = new[] { Make("Missilo0", -3, 0.5f, 0).transform, Make("Missilo1", -3, 0.5f, 16).transform };

        // Two bases, at z -8 and z 24. Each gets a trigger plate at its own spot and a text label
        // 2 higher, whose Basehealthbar reads that base's Base.
        foreach (var (name, z) in new[] { ("Base1", -8f), ("Base2", 24f) })
        {
            GameObject home = Make(name, 0, 0.5f, z);
            home.Add<PhotonView>();
            Base health = home.Add<Base>();
            Make(name + "Plate", 0, 0.5f, z, home.transform).Box(2, 1, 0.5f, true).gameObject.Add<Baseplates>();
            GameObject label = Make(name + "Label", 0, 2.5f, z, home.transform);
            label.Add<TextMesh>();
            label.Add<Basehealthbar>().Besa = health;
        }

        GameObject rune = Make("PowerRune", -6, 0.5f, 0);
        rune.Add<PhotonView>();
        powerunemain main = rune.Add<powerunemain>();
        // fronback is private, so reflection sets it.
        Set(main, "fronback", true);
        GameObject[] runes = new GameObject[5];
        // Five runes, Rune1 to Rune5, in a row at x = -6 - 2i (-6, -8, -10, -12, -14), as children
        // of PowerRune. Each is a 1-unit trigger with its own PhotonView; a to e then take them in
        // that order.
        for (int i = 0; i < runes.Length; i++)
        {
            runes[i] = Make("Rune" + (i + 1), -6 - 2 * i, 0.5f, 0, rune.transform);
            runes[i].Model(1, 1, 1);
            runes[i].Add<PhotonView>();
            runes[i].Box(1, 1, 1, true);
            runes[i].Add<powerune>();
        }
        main.a = runes[0];
        main.b = runes[1];
        main.c = runes[2];
        main.d = runes[3];
        main.e = runes[4];

        Make("Regen", 0, 0.5f, 4).Box(2, 1, 2, true).gameObject.Add<regen>();
        // The solid Island block spans y 0 to 3. The IslandTop trigger, centred at 3.5 and 1 high,
        // spans 3 to 4, so it sits right on top; the IslandFoot trigger is told where that top is.
        GameObject top = Make("IslandTop", 10, 3.5f, 0);
        top.Box(3, 1, 3, true);
        top.Add<topoftheisland>();
        Make("Island", 10, 1.5f, 0).Box(3, 3, 3, false);
        Make("IslandFoot", 3, 0.5f, 8).Box(2, 1, 2, true).gameObject.Add<uptheisland>().tops = top.transform;
        GameObject clock = Make("Clock", 0, 5, 10);
        clock.Add<PhotonView>();
        // The clock's own TextMesh is created inline and handed to Grandtimer.
        clock.Add<Grandtimer>().cc = clock.Add<TextMesh>();
        Make("Gate", 0, 0.5f, 12).Box(2, 1, 2, true).gameObject.Add<ontriggerenter>();
    }

    static void Practice()
    {
        Make("Ground", 0, -0.5f, 0).Box(100, 1, 100, false);
        // The practice timer is shared: its Star button calls StartGame, and every target and the
        // gun hold it in lul.
        lmao timer = Make("PracticeTimer").Add<lmao>();
        timer.Timer = Label("Timer");
        timer.Star = Button("Star", timer.StartGame);
        // Three orange (1, 0.5, 0) targets, each with ragne 5, all at the origin because Make gets
        // no position.
        for (int i = 0; i < 3; i++)
        {
            GameObject box = Make("Target" + i);
            box.Model(1, 0.5f, 0);
            box.Box(1, 1, 1, true);
            targetpractice target = box.Add<targetpractice>();
            target.ragne = 5;
            target.lul = timer;
        }

        // The gun's camera is a separate object that a gimbal keeps on the gun; Bullets and
        // Missiles both take that camera as bulletsource. The gun's heat bar tops out at 240.
        GameObject gun = Make("PracticeGun", 0, 1, -8);
        GameObject aim = Make("GunCamera");
        Camera sight = aim.Add<Camera>();
        aim.Add<gimbal>().target = gun.transform;
        Bullets bullets = gun.Add<Bullets>();
        bullets.bulletspeed = 20;
        bullets.attackspeed = 10;
        bullets.bulletsource = sight;
        bullets.lul = timer;
        bullets.slider = Bar("GunHeat", 240);
        gun.Add<Missiles>().bulletsource = sight;

        GameObject car = Make("Car", 10, 0.5f, 0);
        car.Add<Rigidbody>().useGravity = false;
        controller drive = car.Add<controller>();
        drive.maxMotorTorque = 100;
        drive.maxSteeringAngle = 30;
        WheelInfo[] wheels = new WheelInfo[4];
        string[] names = { "FL", "FR", "RL", "RR" };
        for (int i = 0; i < 4; i++)
        {
            // Even i goes to x 9 and odd i to x 11; i < 2 goes to z 1.5 and the rest to z -1.5.
            // That gives FL (9, 1.5), FR (11, 1.5), RL (9, -1.5) and RR (11, -1.5); only the front
            // two get steering 10.
            GameObject wheel = Make(names[i], 10 + (i % 2 == 0 ? -1 : 1), 0.3f, i < 2 ? 1.5f : -1.5f, car.transform);
            wheels[i] = new WheelInfo { wheel = wheel.Add<WheelCollider>(), steering = i < 2 ? 10 : 0 };
            // Wheel models are not parented to the car; they start at their collider's x and z and
            // are tied to it through target1.
            Make(names[i] + "Model", wheel.transform.position.x, 0.3f, wheel.transform.position.z).Add<wheels>().target1 = wheel.transform;
        }
        drive.FL_wheel = wheels[0];
        drive.FR_wheel = wheels[1];
        drive.RL_wheel = wheels[2];
        drive.RR_wheel = wheels[3];

        // A gravity-free ball driven by moving with muti 5000, tied to a separate camera that a
        // gimbal holds 2 up and 4 behind the ball.
        GameObject ball = Make("Ball", -10, 0.5f, 0);
        GameObject follower = Make("GimbalCamera");
        moving push = ball.Add<moving>();
        push.rb = ball.Add<Rigidbody>();
        push.rb.useGravity = false;
        push.muti = 5000;
        push.Camdirect = follower.Add<Camera>();
        gimbal view = follower.Add<gimbal>();
        view.target = ball.transform;
        view.offset = new Vector3(0, 2, -4);

        Make("Walker", 0, 0.5f, 10).Add<CharacterController>().gameObject.Add<SImplemove>();
        // Orbiter starts 5 units from OrbitCentre along z; rotax 2 and speed 90 are passed on as
        // they are.
        rotatearound orbit = Make("Orbiter", 5, 2, 5).Add<rotatearound>();
        orbit.torot = Make("OrbitCentre", 5, 2, 0);
        orbit.rotax = 2;
        orbit.speed = 90;
        Make("Pedals", -5, 1, 5).Add<spinbit>();
        Healthbar bar = Make("EngineerBar").Add<Healthbar>();
        bar.healthbar = Bar("EngineerHealth", 100);
        bar.HPB = Label("EngineerHP");
    }

    /// <summary>
    /// Exact, case-sensitive name match over Engine.Live. It returns null when nothing matches;
    /// with several matches, the first in that list wins.
    /// </summary>
    public static GameObject Find(string name)
    {
        return Engine.Live().Find(go => go.name == name);
    }

    public static string Do(string line)
    {
        // Empty entries are dropped, so repeated spaces are harmless. A missing argument makes
        // rest[0] throw IndexOutOfRangeException, which Program reports as a bad command.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string[] rest = words.Skip(1).ToArray();
        switch (words.FirstOrDefault())
        {
            case "wait":
                // Seconds become a frame count by rounding seconds / Engine.step. With a step of
                // 0.02, wait 0.5 runs 25 frames and wait 0.005 runs none. Numbers use a dot
                // whatever the locale.
                for (int i = (int)Math.Round(float.Parse(rest[0], CultureInfo.InvariantCulture) / Engine.step); i > 0; i--)
                {
                    Engine.Frame();
                }
                return "";
            case "hold":
            case "release":
                // Key names parse case-insensitively, so hold w and hold W match. Keys apply left
                // to right, so an unknown name throws ArgumentException after the keys before it
                // have already changed.
                Array.ForEach(rest, k => Engine.Key(Enum.Parse<KeyCode>(k, true), words[0] == "hold"));
                return "";
            case "press":
                // A press keeps the keys down for exactly one frame.
                Do("hold " + string.Join(" ", rest));
                Engine.Frame();
                return Do("release " + string.Join(" ", rest));
            case "mouse":
                Engine.Mouse(float.Parse(rest[0], CultureInfo.InvariantCulture), float.Parse(rest[1], CultureInfo.InvariantCulture));
                return "";
            case "click":
                return Click(rest[0]);
            case "join":
                // join and leave pass their single argument on to PhotonServer unchanged.
                PhotonServer.Join(rest[0]);
                return "";
            case "leave":
                PhotonServer.Leave(rest[0]);
                return "";
            case "set":
                return SetPath(rest[0], rest[1]);
            case "show":
                return Show();
            case "where":
                GameObject found = Find(rest[0]);
                // Reports world position and Euler angles, or "no" plus the name when nothing
                // matches.
                return found == null ? "no " + rest[0] : rest[0] + " " + found.transform.position + " " + found.transform.eulerAngles;
            default:
                // Blank lines produce no output.
                return line.Trim().Length == 0 ? "" : "unknown command: " + line;
        }
    }

    /// <summary>
    /// A Button takes precedence over a pointer click handler on the same object. A missing object
    /// fails both null-conditional checks and gets the message.
    /// </summary>
    static string Click(string name)
    {
        GameObject target = Find(name);
        if (target?.GetComponent<Button>() != null)
        {
            target.GetComponent<Button>().onClick.Invoke();
        }
        else if (target?.GetComponent<IPointerClickHandler>() != null)
        {
            target.GetComponent<IPointerClickHandler>().OnPointerClick(new PointerEventData());
        }
        else
        {
            return "nothing to click named " + name;
        }
        return "";
    }

    /// <summary>
    /// A path is a type's simple name followed by member names. The type is the first in Engine's
    /// assembly with that name; the first member is static, each later one is an instance member of
    /// the value just read, and only the last is written. For A.b.c, static A.b is read and c is
    /// set on it.
    /// </summary>
    static string SetPath(string path, string value)
    {
        string[] names = path.Split('.');
        Type type = typeof(Engine).Assembly.GetTypes().FirstOrDefault(t => t.Name == names[0]);
        object target = null;
        for (int i = 1; type != null && i < names.Length; i++)
        {
            // target is null only before the first member is read, which is what switches the
            // lookup from static to instance.
            BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | (target == null ? BindingFlags.Static : BindingFlags.Instance);
            FieldInfo field = type.GetField(names[i], flags);
            // A field wins over a property of the same name.
            PropertyInfo property = field == null ? type.GetProperty(names[i], flags) : null;
            if (field == null && property == null)
            {
                break;
            }
            Type kind = field?.FieldType ?? property.PropertyType;
            if (i == names.Length - 1)
            {
                // The text goes through Convert.ChangeType with invariant culture, so 2.5 means
                // two and a half in any locale and true sets a bool.
                object converted = Convert.ChangeType(value, kind, CultureInfo.InvariantCulture);
                if (field != null)
                {
                    field.SetValue(target, converted);
                }
                else
                {
                    property.SetValue(target, converted);
                }
                return "";
            }
            // A null value along the path makes type null, which stops the loop, and the path is
            // reported as not settable, just as for an unknown type or member.
            target = field != null ? field.GetValue(target) : property.GetValue(target);
            type = target?.GetType();
        }
        return "cannot set " + path;
    }

    static string Show()
    {
        // For each live object only the first match counts, checked in this order: an enabled
        // Text, a TextMesh, a Slider shown as value / max, then a Button shown as [name]. A
        // disabled Text falls through to the later checks.
        var lines = Engine.Live().SelectMany(go => go.GetComponent<Text>() is Text t && t.enabled ? new[] { go.name + ": " + t.text }
            : go.GetComponent<TextMesh>() is TextMesh m ? new[] { go.name + ": " + m.text }
            : go.GetComponent<Slider>() is Slider s ? new[] { go.name + ": " + s.value + " / " + s.maxValue }
            : go.GetComponent<Button>() != null ? new[] { "[" + go.name + "]" } : new string[0]);
        // Then comes one colour line per renderer material and per TextMesh, so one object can
        // yield two.
        var colours = Engine.Live().SelectMany(go => new[] { go.GetComponent<MeshRenderer>()?.sharedMaterial?.color, go.GetComponent<TextMesh>()?.color }
            .Where(c => c != null).Select(c => go.name + " colour: " + Colour(c.Value)));
        // Newlines inside texts become " | ", so every entry stays on one output line.
        return string.Join("\n", lines.Concat(colours).Select(l => l.Replace("\n", " | ")));
    }

    static string Colour(Color c)
    {
        // A colour gets a name only when it equals one of Color's public static properties field
        // for field (with this Color: red, green, white or black). Anything else prints as RGBA;
        // in a dot-decimal culture, the targets' orange prints as RGBA(1, 0.5, 0, 1).
        string named = typeof(Color).GetProperties(BindingFlags.Static | BindingFlags.Public).FirstOrDefault(p => p.GetValue(null).Equals(c))?.Name;
        return named ?? "RGBA(" + c.r + ", " + c.g + ", " + c.b + ", " + c.a + ")";
    }
}
