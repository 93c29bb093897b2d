/*
 * Runs the game from a console: it resets the engine, loads MainMenu, then turns each typed line
 * into held keys, idle frames, a button press or a printed report. Every command that advances
 * time calls Engine.Step once per frame. Button presses come from Scenes.Buttons and are filtered
 * to objects active right now. Show reads the live scene objects and the Scenes.Screens and
 * Scenes.Pieces lists so that a player's view can be followed as text. Bad numbers or key names
 * end the command with an error line, and the loop keeps reading.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Starts in MainMenu and plays the game from commands typed one a line: hold, wait, click, show.
/// </summary>
public static class Host
{
    /// <summary>
    /// All of the host's own messages go through this writer, so it can be swapped for a capture;
    /// Debug.Log writes to the console directly.
    /// </summary>
    public static TextWriter Output = Console.Out;

    public static void Main()
    {
        // Subscribed before Start so the very first MainMenu load is reported too; the handler
        // fires after LoadPending has built the scene's objects.
        SceneManager.sceneLoaded += scene => Output.WriteLine("scene " + scene.name + " loaded");
        Start();
        Output.WriteLine("Commands: hold KEYS [FRAMES], wait FRAMES, click NAME [VALUE], show");
        string line;
        // Quitting is checked before each read, so a Quit pressed during the last command ends the
        // session without waiting for another line.
        while (!Engine.Quitting && (line = Console.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    /// <summary>
    /// Forgets everything and loads MainMenu.
    /// </summary>
    public static void Start()
    {
        // Invariant culture makes float.Parse in the volume sliders and the numbers Show prints
        // use a dot, whatever the machine's locale.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        Scenes.Register();
        // LoadScene only records the name; the first Step ends by building MainMenu, and the
        // second gives the new behaviours their Awake and Start.
        SceneManager.LoadScene("MainMenu");
        Engine.Step();
        Engine.Step();
    }

    public static void Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            if (words.Length == 0)
            {
                return;
            }
            else if (words[0] == "hold" && words.Length > 1)
            {
                // Names are matched case-insensitively, so "hold space,rightarrow 10" holds Space
                // and RightArrow together for 10 frames; an unknown name throws ArgumentException,
                // reported below.
                KeyCode[] keys = words[1].Split(',').Select(key => Enum.Parse<KeyCode>(key, true)).ToArray();
                // The same keys are held on every frame, so GetKeyDown is true only on the first;
                // a second "hold space" right after the first gives no new key-down, because Space
                // was already held on the previous frame.
                Frames(words.Length > 2 ? int.Parse(words[2]) : 1, keys);
            }
            else if (words[0] == "wait" && words.Length > 1)
            {
                Frames(int.Parse(words[1]));
            }
            else if (words[0] == "click" && words.Length > 1)
            {
                // FirstOrDefault on a tuple array yields (null, null) when nothing matches, which
                // is why press, not the button, is tested for null.
                Action<string> press = Clickable().FirstOrDefault(b => string.Equals(b.button.name, words[1], StringComparison.OrdinalIgnoreCase)).press;
                if (press == null)
                {
                    Output.WriteLine("nothing named " + words[1] + " to click now");
                    return;
                }
                // VALUE is optional and arrives as null when absent; sliders then fail in
                // float.Parse with an ArgumentNullException, which the ArgumentException filter
                // catches.
                press(words.Length > 2 ? words[2] : null);
                // One frame lets whatever the press set in motion happen, such as a pending scene
                // load at the end of that frame.
                Frames(1);
            }
            else if (words[0] == "show")
            {
                Show();
            }
            else
            {
                Output.WriteLine("unknown command: " + line.Trim() + " (hold KEYS [FRAMES], wait FRAMES, click NAME [VALUE], show)");
            }
        }
        catch (Exception exception) when (exception is FormatException || exception is ArgumentException || exception is OverflowException)
        {
            // Only parse and key-name failures are caught here; any other exception leaves
            // Execute.
            Output.WriteLine("error: " + exception.Message);
        }
    }

    private static void Frames(int count, params KeyCode[] keys)
    {
        // A zero or negative count runs no frame; stepping stops early once the game asks to quit.
        for (int i = 0; i < count && !Engine.Quitting; i++)
        {
            Engine.Step(keys);
        }
        if (Engine.Quitting)
        {
            Output.WriteLine("the game quit");
        }
    }

    private static (GameObject button, Action<string> press)[] Clickable()
    {
        // Buttons of hidden screens are left out, so of the several buttons named "Back" only one
        // on an open screen can be found.
        return Scenes.Buttons.Where(b => b.button != null && b.button.activeInHierarchy).ToArray();
    }

    /// <summary>
    /// Prints what a player would see: the scene, the player, the HUD and open screens with their
    /// texts, the pieces near the player, the mixer and what can be clicked.
    /// </summary>
    public static void Show()
    {
        Output.WriteLine("scene " + SceneManager.GetActiveScene().name + ", time scale " + Time.timeScale + ", time " + Time.time.ToString("0.00"));
        GameObject body = GameObject.Find("Player");
        if (body != null)
        {
            CG_Player player = body.GetComponent<CG_Player>();
            CharacterController controller = body.GetComponent<CharacterController>();
            // The player line assumes that the object named Player carries CG_Player,
            // CharacterController and Animator, as Scenes.Player builds it.
            Output.WriteLine("player at " + Place(body.transform) + ", room " + (player.curRoom == null ? "-" : player.curRoom.name) + ", deaths " + player.deaths
                + (player.IsAlive ? ", alive" : ", dying") + (body.GetComponent<Animator>().GetBool("Run") ? ", running" : "") + (controller.isGrounded ? ", on the ground" : ", in the air") + ", height " + body.transform.localScale.y
                + ", speed " + Place(player.moveDirection) + (body.transform.parent == null ? "" : ", riding " + body.transform.parent.name));
        }
        if (CG_GM.Gm != null)
        {
            CG_GM keys = CG_GM.Gm;
            Output.WriteLine("keys: up " + keys.up + ", down " + keys.down + ", left " + keys.left + ", right " + keys.right + ", jump " + keys.jump
                + ", grab " + keys.grab + ", dash " + keys.dash + ", crouch " + keys.crouch);
        }
        Output.WriteLine("open: " + string.Join(", ", Scenes.Screens.Where(s => s != null && s.activeInHierarchy).Select(s => s.name)));
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            // The key menu's labels are all named "Text", so each is printed under its parent's
            // name, such as "JumpB".
            Output.WriteLine("  " + (text.name == "Text" ? text.transform.parent.name : text.name) + ": " + text.text.Trim());
        }
        foreach (TextMesh text in UnityEngine.Object.FindObjectsOfType<TextMesh>())
        {
            Output.WriteLine("  " + text.name + ": " + text.text);
        }
        // With a player present, only pieces within 30 units of it along x are listed, which keeps
        // the report to the nearby rooms.
        foreach (GameObject piece in Scenes.Pieces.Where(p => p != null && p.activeInHierarchy && (body == null || Math.Abs(p.transform.position.x - body.transform.position.x) < 30)))
        {
            Quaternion rotation = piece.transform.rotation;
            Collider collider = piece.GetComponent<Collider>();
            Light light = piece.GetComponent<Light>();
            AudioSource audio = piece.GetComponent<AudioSource>();
            // For a turn about z the quaternion has z = sin(a/2) and w = cos(a/2), so 2·atan2(z,
            // w) gives back a; for 90° z = w ≈ 0.707 and atan2 gives 45°, doubled to 90.0.
            Output.WriteLine("  " + piece.name + " at " + Place(piece.transform) + (rotation.z == 0 ? "" : ", turned " + (2 * Math.Atan2(rotation.z, rotation.w) * 180 / Math.PI).ToString("0.0"))
                + (light == null ? "" : ", light " + light.intensity.ToString("0.00")) + (collider == null || collider.enabled ? "" : ", collider off")
                + (audio != null && audio.isPlaying ? ", playing " + audio.clip.name : ""));
        }
        GameObject hud = GameObject.Find("HUD");
        if (hud != null)
        {
            TPS_PauseMenu menu = hud.GetComponent<TPS_PauseMenu>();
            // A mixer parameter that GetFloat cannot report is printed as "-".
            Output.WriteLine("mixer:" + string.Concat(new[] { "MasterVolume", "MusicVolume", "SFXVolume" }.Select(name => " " + name + " " + (menu.audioMixer.GetFloat(name, out float value) ? value.ToString() : "-")))
                + (hud.GetComponent<AudioSource>().isPlaying ? ", sample playing" : ""));
        }
        Output.WriteLine("click: " + string.Join(", ", Clickable().Select(b => b.button.name)));
    }

    private static string Place(Transform transform)
    {
        return Place(transform.position);
    }

    private static string Place(Vector3 position)
    {
        // z is left out when it is zero, so flat positions read as (x, y).
        return "(" + position.x.ToString("0.00") + ", " + position.y.ToString("0.00") + (position.z == 0 ? "" : ", " + position.z.ToString("0.00")) + ")";
    }
}
