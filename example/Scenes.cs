/*
 * Builds each scene the host can load, by adding the game's components to new objects and writing
 * their serialized fields through reflection, and maps input axes and buttons to keys. Register
 * must run before any load, because it hands SceneManager the builders that LoadPending later
 * calls. Every builder also fills the shared Buttons, Screens and Pieces lists; Build first drops
 * entries whose objects read as null, so the lists follow the current scene. Small helpers lay out
 * colliders, platforms, screens and buttons in scene coordinates along x, with a depth of 4 in z.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds MainMenu, Egypt and Credits from the game's own components, sets
/// their serialized fields as a scene file would, and gives the input settings.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// What the scenes' buttons and sliders do, each found by name while its object is active.
    /// </summary>
    public static readonly List<(GameObject button, Action<string> press)> Buttons = new List<(GameObject, Action<string>)>();

    /// <summary>
    /// Panels that show / click report while open, and the pieces that show reports.
    /// </summary>
    public static readonly List<GameObject> Screens = new List<GameObject>();
    public static readonly List<GameObject> Pieces = new List<GameObject>();

    public static void Register()
    {
        // Each axis reads -1, 0 or 1 from its negative and positive keys; the one-sided axes such
        // as Left read -1 only while A is held, and Right reads +1 only while D is held.
        Input.SetAxis("Horizontal", KeyCode.LeftArrow, KeyCode.RightArrow);
        Input.SetAxis("Vertical", KeyCode.DownArrow, KeyCode.UpArrow);
        Input.SetAxis("Left", KeyCode.A, KeyCode.None);
        Input.SetAxis("Right", KeyCode.None, KeyCode.D);
        Input.SetAxis("Up", KeyCode.None, KeyCode.W);
        Input.SetAxis("Down", KeyCode.S, KeyCode.None);
        Input.SetAxis("Crouch", KeyCode.None, KeyCode.C);
        Input.SetAxis("Grab", KeyCode.None, KeyCode.LeftShift);
        Input.SetButton("Jump", KeyCode.Space);
        Input.SetButton("Dash", KeyCode.X);
        Input.SetButton("Submit", KeyCode.Return);
        // Registering a name again replaces its builder, so calling Register on every Start is
        // harmless.
        SceneManager.AddScene("MainMenu", () => Build(MainMenu));
        SceneManager.AddScene("Egypt", () => Build(Egypt));
        SceneManager.AddScene("Credits", () => Build(Credits));
    }

    /// <summary>
    /// Forgets the buttons, screens and pieces of the scene just unloaded, then builds the next.
    /// </summary>
    private static void Build(Action scene)
    {
        // Build runs inside LoadPending after the old roots were destroyed, so these passes clear
        // out what the previous scene left behind before the new one adds to the lists.
        Buttons.RemoveAll(b => b.button == null);
        Screens.RemoveAll(s => s == null);
        Pieces.RemoveAll(p => p == null);
        scene();
    }

    private static void MainMenu()
    {
        Add<CG_GM>(Make("GM", null, 0, 0));
        // The floor is 70 wide around x = 10, spanning -25 to 45, and the walls at -21.5 and 41.5
        // sit inside it, closing the menu area.
        Solid(Make("Floor", null, 10, -0.5f), 70, 1);
        Solid(Make("LeftWall", null, -21.5f, 5), 1, 12);
        Solid(Make("RightWall", null, 41.5f, 5), 1, 12);
        GameObject room = Make("0", null, 10, 0);
        // The room trigger is 70 by 20, raised 5 so it covers y from -5 to 15, enough to hold the
        // player anywhere in the menu.
        Trigger(room, 70, 20, 5);
        GameObject respawn = Make("Respawn", room.transform, 0, 1);
        // IsMenu marks this room check as the menu's; it has no data, door or active objects,
        // unlike the Egypt rooms.
        Add<TPS_PlayerCheck>(room, ("respawn", respawn.transform), ("IsMenu", true));
        CG_Player player = Player(0, 1, Rig(room));

        GameObject menu = Make("Menu", null, 0, 0);
        Add<Canvas>(menu);
        GameObject options = Screen("Options", menu, true);
        Settings(menu, options, "ControlsMenu", "SoundMenu");
        Button<TPS_Exit>("Quit", options, (exit, value) => exit.ExitGame());
        GameObject loading = Screen("Loading", menu, false);
        Add<Text>(loading).text = "Loading...";

        GameObject gate = Make("Gate", null, 12, 2);
        Trigger(gate, 2, 4, 0);
        // Callers pass scene coordinates, not offsets from the parent: the prompt at (12, 4.5)
        // sits 2.5 above the gate at (12, 2), and it starts inactive.
        GameObject prompt = Make("GatePrompt", gate.transform, 12, 4.5f, false);
        Add<TextMesh>(prompt).text = "Press Enter to start";
        Add<TPS_MenuGate>(gate, ("scene", "Egypt"), ("load", loading), ("player", player), ("text", prompt));
        GameObject continueDoor = Make("Continue", null, -8, 2);
        Solid(continueDoor, 1, 4);
        Add<TPS_MenuContinue>(continueDoor, ("LoadingScreen", loading));
        Add<TPS_MenuExit>(Trigger(Make("ExitDoor", null, 25, 2), 2, 4, 0).gameObject);

        GameObject board = Make("Highscores", null, 5, 6);
        // Five entries, Best1 to Best5, stacked at y = 7 - i, so from 6 down to 2 under the board.
        TextMesh[] entries = Enumerable.Range(1, 5).Select(i => Add<TextMesh>(Make("Best" + i, board.transform, 5, 7 - i))).ToArray();
        Add<TPS_Highscores>(board, ("EgyptEntries", entries));

        // The plane is built inactive and handed over as the object to spawn, so it acts only as a
        // template and is never shown itself.
        GameObject plane = Make("Plane", null, 0, 0, false);
        Add<MeshRenderer>(plane);
        GameObject airport = Make("Airport", null, 10, 8);
        // The airport is moved to z = 10, behind the play plane at z = 0.
        airport.transform.position = new Vector3(10, 8, 10);
        Add<TPS_AirportBackground>(airport, ("player", player.transform));
        Add<TPS_BackgroundSpawning>(airport, ("distance", -30f), ("spawnRate", 10), ("obj", plane), ("speed", 5f), ("left", true));
        // Only these three menu objects are reported by Show; the floor, walls and room are not.
        Pieces.AddRange(new[] { gate, continueDoor, airport });
    }

    private static void Egypt()
    {
        Add<CG_GM>(Make("GM", null, 0, 0));
        // A single save object is shared by all five rooms' checks.
        TPS_SaveLoad data = Add<TPS_SaveLoad>(Make("Data", null, 0, 0));
        // The floor is 160 wide around x = 64, spanning -16 to 144; the Wall and EndWall at -11.5
        // and 141.5 close the five rooms between them.
        Solid(Make("Floor", null, 64, -0.5f), 160, 1);
        Solid(Make("Wall", null, -11.5f, 6), 3, 14).tag = "Wall";
        Solid(Make("EndWall", null, 141.5f, 6), 3, 14).tag = "Wall";

        GameObject[] objects = new GameObject[5];
        // ToArray enumerates at once, so each objects[k] is filled before the array is read below;
        // rooms[k] and objects[k] belong to the same room.
        GameObject[] rooms = Enumerable.Range(0, 5).Select(k => Room(k, data, out objects[k])).ToArray();
        // Room 0 spans x from -10 to 20, so the player starts at -7, inside it and 4 units right
        // of the left wall's centre.
        CG_Player player = Player(-7, 1, Rig(rooms[0]));
        TPS_PauseMenu hud = Hud(out TPS_Timer timer);

        GameObject kiosk = Piece("Kiosk", objects[0], 0, 2);
        Trigger(kiosk, 2, 4, 0);
        GameObject kioskText = Make("KioskPrompt", kiosk.transform, 0, 4.5f, false);
        Add<TextMesh>(kioskText).text = "Press Enter";
        GameObject kioskOptions = Screen("KioskOptions", kiosk, false);
        SceneButtons(kioskOptions);
        // With no VALUE the kiosk completes "Egypt"; "click Complete NAME" completes the named
        // level instead.
        Button<TPS_SceneChange>("Complete", kioskOptions, (change, value) => change.SetCompleteLevel(value ?? "Egypt"));
        Add<TPS_Kiosk>(kiosk, ("text", kioskText), ("options", kioskOptions), ("player", player));
        GameObject torch = Piece("Torch", objects[0], 5, 4);
        Add<Light>(torch).intensity = 2;
        Add<GK_TorchFlicker>(torch, ("minIntensity", 1.5f), ("maxIntensity", 2.5f));
        Add<CG_Swing>(Piece("Chandelier", objects[0], 10, 8));

        // Each room k spans x from -10 + 30k to 20 + 30k, so the trap pieces at 28 to 44 lie in
        // room 1 (20 to 50), matching objects[1].
        Add<TPS_Trap>(Trigger(Piece("Trap", objects[1], 28, 0.25f), 2, 0.5f, 0).gameObject);
        GameObject spikeZone = Piece("SpikeTrap", objects[1], 36, 2);
        Trigger(spikeZone, 3, 4, 0);
        GameObject spike = Piece("Spike", spikeZone, 36, -0.6f);
        // The spike's trigger is shrunk to zero in all three axes, depth included.
        Trigger(spike, 0, 0, 0).size = Vector3.zero;
        Add<TPS_Trap>(spike);
        Add<AudioSource>(spikeZone);
        Add<CG_SpikeTrap>(spikeZone, ("trap", spike), ("timer", 1.5f), ("raise", 0.6f), ("spikeClip", new AudioClip("spike", 0.5f)));
        GameObject crumbling = Piece("CrumblingPlatform", objects[1], 44, 2.6f);
        // The crumbling trigger is 3 by 0.6, raised 0.5 so it sits on top of the solid model
        // below.
        Trigger(crumbling, 3, 0.6f, 0.5f);
        GameObject model = Piece("CrumblingModel", crumbling, 44, 2.6f);
        Solid(model, 3, 0.4f);
        Add<Animator>(model);
        Add<MeshRenderer>(model);
        // The field name "reapear" is passed exactly as it is spelled, because reflection looks it
        // up by name.
        Add<GK_CrumblingPlat>(crumbling, ("model", model), ("fadeTime", 1f), ("reapear", 2f));

        // Room 2 spans 50 to 80, holding the pull at 58, the jump pad at 66 and the launcher at
        // 74.
        GameObject pull = Piece("Pull", objects[2], 58, 4);
        Add<SphereCollider>(pull).radius = 3;
        pull.GetComponent<SphereCollider>().isTrigger = true;
        Add<CG_Pull>(pull);
        Add<RBH_JumpPad>(Trigger(Piece("JumpPad", objects[2], 66, 0.2f), 2, 0.4f, 0).gameObject, ("power", 30f));
        // The waypoint is given as a Vector2 of (3, 0).
        Add<CG_LaunchingPlatform>(Trigger(Piece("Launcher", objects[2], 74, 0.3f), 2, 0.6f, 0).gameObject,
            ("travelspeed", 2f), ("pauseTime", 1f), ("Waypoints", new[] { new Vector2(3, 0) }));

        // Room 3 spans 80 to 110, holding the moving platform at 88, the projectile at 98 and the
        // spear shaft at 107.
        Add<TPS_MovingPlatform>(Platform("MovingPlatform", objects[3], 88, 3), ("pauseTime", 1f), ("Waypoints", new[] { new Vector2(6, 0) }), ("travelspeed", 3f));
        GameObject projectile = Platform("Projectile", objects[3], 98, 3);
        Add<RBH_Projectile>(projectile, ("travelspeed", 3f), ("pauseTime", 1f), ("HorizontalTravelDistance", 6f), ("VerticalTravelDistance", 0f));
        // ProjectileTop adds a second rider trigger to the projectile, 3 by 0.4 and raised 0.4
        // like Platform's own, this one carrying TPS_PlatformTrigger.
        Add<TPS_PlatformTrigger>(Trigger(Make("ProjectileTop", projectile.transform, 98, 3), 3, 0.4f, 0.4f).gameObject);
        Add<RBH_SpearShaft>(Platform("SpearShaft", objects[3], 107, 3));

        GameObject wheel = Piece("Wheel", objects[4], 120, 5.5f);
        Add<TPS_RotatingRoom>(wheel, ("speed", 20f), ("ClockWise", false));
        // The seat is a child of the wheel, 3 units right of the wheel's centre at 120; it carries
        // TPS_PlatformTrigger.
        Add<TPS_PlatformTrigger>(Platform("Seat", wheel, 123, 2));
        // The end trigger at 135 is in room 4 (110 to 140) and gets the HUD's canvas and the timer
        // made by Hud.
        Add<TPS_EndOfLevel>(Trigger(Piece("End", objects[4], 135, 2), 2, 4, 0).gameObject, ("HUD", hud.GetComponent<Canvas>()), ("timer", timer));
    }

    private static void Credits()
    {
        Add<CG_GM>(Make("GM", null, 0, 0));
        Solid(Make("Floor", null, 10, -0.5f), 70, 1);
        Solid(Make("LeftWall", null, -21.5f, 5), 1, 12);
        GameObject stage = Make("Stage", null, 10, 0);
        Player(-15, 1, Rig(stage));
        // Platform with a null parent uses Make rather than Piece, so the luggage is neither
        // parented nor added to Pieces; all four start at (0, 2).
        GameObject[] luggage = Enumerable.Range(1, 4).Select(i => Platform("Luggage" + i, null, 0, 2)).ToArray();
        foreach (GameObject bag in luggage)
        {
            Add<RBH_LuggagePlatform>(bag);
        }
        // The credits object receives all four bags as one array.
        Add<TPS_Credits>(Make("Credits", null, 30, 0.6f), ("luggage", luggage), ("distance", 20f), ("interval", 2), ("speed", 4f));
        GameObject menu = Make("Menu", null, 0, 0);
        Add<Canvas>(menu);
        GameObject names = Screen("Names", menu, true);
        Add<Text>(names).text = "Thanks for playing";
        Button<TPS_Exit>("Quit", names, (exit, value) => exit.ExitGame());
    }

    /// <summary>
    /// A room "k", 30 wide, with its Respawn, its activeObjects and, after the first, a door on
    /// its left side.
    /// </summary>
    private static GameObject Room(int k, TPS_SaveLoad data, out GameObject objects)
    {
        // For k = 2, left is 50: the room is centred at 65, the respawn is at 53, and the door at
        // 49.5 is a 1-wide solid on the border with room 1.
        float left = -10 + 30 * k;
        GameObject room = Make(k.ToString(), null, left + 15, 0);
        // A room trigger is 30 wide and raised 5, like the menu's room, so neighbouring rooms meet
        // edge to edge.
        Trigger(room, 30, 20, 5);
        GameObject respawn = Make("Respawn", room.transform, left + 3, 1);
        objects = Make("Objects", room.transform, left + 15, 0);
        GameObject door = null;
        if (k > 0)
        {
            door = Make("Door", room.transform, left - 0.5f, 3);
            Solid(door, 1, 6);
            Add<Animator>(door);
            Pieces.Add(door);
        }
        // Room 0 gets a null door, since no room lies to its left.
        Add<TPS_PlayerCheck>(room, ("data", data), ("respawn", respawn.transform), ("activeObjects", objects), ("door", door));
        return room;
    }

    private static CG_Player Player(float x, float y, CameraShake cameraShake)
    {
        GameObject body = Make("Player", null, x, y);
        // The tag and the name "Player" are both set here; Host.Show finds the player by its name.
        body.tag = "Player";
        Add<CharacterController>(body);
        // An animation event named "Kill" at 0.5 is registered to call KillPlayer.
        Add<Animator>(body).AddEvent("Kill", 0.5f, "KillPlayer");
        // The sprite is a child offset by (0.17, -0.1) from the body.
        GameObject sprite = Make("Sprite", body.transform, x + 0.17f, y - 0.1f);
        Add<SpriteRenderer>(sprite);
        // Each audio clip is given a name and a length; the two particle objects are inactive
        // templates made by Particles.
        return Add<CG_Player>(body, ("cameraShake", cameraShake), ("spriteX", sprite.transform),
            ("jumpDust", Particles("JumpDust", 0.5f)), ("trail", Particles("Trail", 0.3f)),
            ("jumpClip", new AudioClip("jump", 0.3f)), ("landClip", new AudioClip("land", 0.2f)), ("dashClip", new AudioClip("dash", 0.3f)),
            ("walkClip", new AudioClip("walk", 0.25f)), ("climbClip", new AudioClip("climb", 0.25f)));
    }

    /// <summary>
    /// The sliding camera, aimed at the first room, and the camera under it that shakes.
    /// </summary>
    private static CameraShake Rig(GameObject room)
    {
        // The rig starts centred on the room it is given, so the first frame already frames that
        // room.
        GameObject rig = Make("RoomMovingCamera", null, room.transform.position.x, room.transform.position.y);
        Add<TPS_RoomToRoomCamera>(rig).mTarget = room;
        // The player receives the child camera's CameraShake, not the sliding rig.
        return Add<CameraShake>(Make("Camera", rig.transform, room.transform.position.x, room.transform.position.y));
    }

    private static GameObject Particles(string name, float duration)
    {
        // Built inactive, so these particle objects act as prefabs and are not part of the live
        // scene themselves.
        GameObject prefab = Make(name, null, 0, 0, false);
        Add<ParticleSystem>(prefab).duration = duration;
        Add<RBH_ParticleSystem>(prefab);
        return prefab;
    }

    /// <summary>
    /// The level's HUD: the pause menu with its pause, win, options, controls and sound screens,
    /// and the timer.
    /// </summary>
    private static TPS_PauseMenu Hud(out TPS_Timer timer)
    {
        GameObject hud = Make("HUD", null, 0, 0);
        Add<Canvas>(hud);
        Add<AudioSource>(hud).clip = new AudioClip("sample", 1);
        GameObject pause = Screen("PauseMenu", hud, false);
        GameObject win = Screen("WinScreen", hud, false);
        // FinalTime and FinalDeaths are children of the win screen, so they show only while it is
        // active.
        Text time = Add<Text>(Make("FinalTime", win.transform, 0, 0));
        Text deaths = Add<Text>(Make("FinalDeaths", win.transform, 0, 0));
        SceneButtons(win);
        GameObject options = Screen("OptionsScreen", hud, false);
        (GameObject controls, GameObject sound) = Settings(hud, options, "ControlsScreen", "AudioScreen");
        GameObject clock = Make("Timer", hud.transform, 0, 0);
        Add<Text>(clock);
        // maxRooms is set as the string "4", the form the field is given.
        timer = Add<TPS_Timer>(clock, ("maxRooms", "4"));
        TPS_PauseMenu menu = Add<TPS_PauseMenu>(hud, ("PauseMenu", pause), ("WinScreen", win), ("OptionsScreen", options),
            ("ControlsScreen", controls), ("AudioScreen", sound), ("time", time), ("deaths", deaths), ("Timer", clock));
        // The mixer is assigned directly after Add, since it is not among the fields set by name.
        menu.audioMixer = new AudioMixer { name = "Mixer" };
        // Resume is a plain button that calls Play on the pause menu itself, so it needs no
        // component of its own.
        Button("Resume", pause, value => menu.Play());
        Button<TPS_OptionsButton>("Options", pause, (open, value) => open.OpenOptions(), ("options", options), ("pauseMenu", pause));
        Button<TPS_Exit>("Quit", pause, (exit, value) => exit.ExitGame());
        Button<TPS_OptionsBack>("Back", options, (back, value) => back.Return(), ("options", options), ("pauseMenu", pause));
        // Slider VALUEs are parsed with the invariant culture set in Host.Start; "click
        // MasterVolume -10" passes -10 to AdjustMasterVolume.
        Button("MasterVolume", sound, value => menu.AdjustMasterVolume(float.Parse(value)));
        Button("MusicVolume", sound, value => menu.AdjustMusicVolume(float.Parse(value)));
        Button("SFXVolume", sound, value => menu.AdjustSFXVolume(float.Parse(value)));
        return menu;
    }

    private static void SceneButtons(GameObject screen)
    {
        Button<TPS_SceneChange>("MainMenu", screen, (change, value) => change.ChangeScene("MainMenu"));
        Button<TPS_SceneChange>("Credits", screen, (change, value) => change.ChangeScene("Credits"));
    }

    /// <summary>
    /// The controls and sound panels opened from options, each with its Back button; the controls
    /// panel holds the key menu and its eight buttons.
    /// </summary>
    private static (GameObject controls, GameObject sound) Settings(GameObject parent, GameObject options, string controlsName, string soundName)
    {
        // Both panels start hidden and are listed as screens, so Show names them only while open.
        GameObject controls = Screen(controlsName, parent, false);
        GameObject sound = Screen(soundName, parent, false);
        CG_KeyMenu keys = Add<CG_KeyMenu>(controls);
        GameObject panel = Make("Panel", controls.transform, 0, 0);
        foreach (string key in new[] { "Up", "Down", "Left", "Right", "Jump", "Grab", "Dash", "Crouch" })
        {
            // Each key gets a button object such as "JumpB" with a child "Text", which is how
            // Rebind finds the label and how Show prints it.
            Add<Text>(Make("Text", Make(key + "B", panel.transform, 0, 0).transform, 0, 0));
        }
        Button("Rebind", controls, value =>
        {
            // "click Rebind jump" matches "JumpB" case-insensitively; when no button matches, no
            // label is sent, but MapKey still gets the value.
            Transform button = panel.transform.Cast<Transform>().FirstOrDefault(b => string.Equals(b.name, value + "B", StringComparison.OrdinalIgnoreCase));
            if (button != null)
            {
                keys.SendText(button.GetComponentInChildren<Text>());
            }
            keys.MapKey(value);
        });
        // The controls and sound panels each get a Back button back to options, while options gets
        // the two buttons that open them.
        Button<CG_ControlsBack>("Back", controls, (back, value) => back.Return(), ("options", options), ("controls", controls));
        Button<CG_AudioBack>("Back", sound, (back, value) => back.Return(), ("options", options), ("sound", sound));
        Button<CG_ControlOptions>("Controls", options, (open, value) => open.OpenControls(), ("controls", controls), ("options", options));
        Button<CG_AudioOptions>("Sound", options, (open, value) => open.OpenSound(), ("sound", sound), ("options", options));
        return (controls, sound);
    }

    private static GameObject Make(string name, Transform parent, float x, float y, bool active = true)
    {
        // The position is set before parenting and activation; an object built inactive stays off
        // until something activates it.
        GameObject made = new GameObject(name);
        made.transform.position = new Vector3(x, y, 0);
        made.transform.parent = parent;
        made.SetActive(active);
        return made;
    }

    private static GameObject Piece(string name, GameObject parent, float x, float y)
    {
        GameObject piece = Make(name, parent.transform, x, y);
        // Pieces are the objects Show reports near the player; Piece both parents the new object
        // under the given object and lists it.
        Pieces.Add(piece);
        return piece;
    }

    private static GameObject Screen(string name, GameObject parent, bool active)
    {
        // Screens always sit at the origin of their parent; only the active flag differs, and Show
        // lists only those active in the hierarchy.
        GameObject screen = Make(name, parent.transform, 0, 0, active);
        Screens.Add(screen);
        return screen;
    }

    /// <summary>
    /// A platform 3 wide: a solid top and, just above it, the trigger that finds a rider.
    /// </summary>
    private static GameObject Platform(string name, GameObject parent, float x, float y)
    {
        GameObject platform = parent == null ? Make(name, null, x, y) : Piece(name, parent, x, y);
        // The solid box is 3 by 0.4 at the platform's centre; the trigger of the same size is
        // raised 0.4, so it covers the space just above the top.
        Solid(platform, 3, 0.4f);
        Trigger(platform, 3, 0.4f, 0.4f);
        return platform;
    }

    private static GameObject Solid(GameObject target, float width, float height)
    {
        BoxCollider box = Add<BoxCollider>(target);
        // Every box is 4 deep in z so it overlaps objects standing on the z = 0 plane.
        box.size = new Vector3(width, height, 4);
        return target;
    }

    private static BoxCollider Trigger(GameObject target, float width, float height, float centerY)
    {
        BoxCollider box = Add<BoxCollider>(target);
        box.size = new Vector3(width, height, 4);
        // centerY raises the trigger above the object's origin; a value of 0 centres it on the
        // object.
        box.center = new Vector3(0, centerY, 0);
        box.isTrigger = true;
        return box;
    }

    private static void Button(string name, GameObject screen, Action<string> press)
    {
        // A plain button records only its action; its object is empty and exists so Host can find
        // it by name and check whether it is active.
        Buttons.Add((Make(name, screen.transform, 0, 0), press));
    }

    private static void Button<T>(string name, GameObject screen, Action<T, string> press, params (string, object)[] fields) where T : Component
    {
        GameObject button = Make(name, screen.transform, 0, 0);
        T component = Add<T>(button, fields);
        // The press closes over this component, so clicking always acts on the component built
        // here, with the fields it was given.
        Buttons.Add((button, value => press(component, value)));
    }

    /// <summary>
    /// Adds a component and sets its serialized fields by name, as a scene file does.
    /// </summary>
    private static T Add<T>(GameObject target, params (string field, object value)[] fields) where T : Component
    {
        T component = target.AddComponent<T>();
        foreach ((string field, object value) in fields)
        {
            // Fields are looked up on T by exact name, public or not; a name with no matching
            // field makes GetField return null and SetValue throw while the scene builds, and a
            // value of the wrong type throws ArgumentException.
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, value);
        }
        return component;
    }
}
