/*
 * Plays the Egypt level through the host's commands and checks what its scripts leave behind: time
 * scale and pause screens, mixer values, room changes and saves, trap and platform motion, the
 * HUD, and the end screen with its high scores and kiosk. The positions and frame counts asserted
 * are those of the scene as loaded.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The level: pause and volume, rooms, hazards, launchers, platforms, scenery, the HUD, the end and
/// the kiosk.
/// </summary>
public class LevelTests : Play
{
    /// <summary>
    /// Runs after the base constructor has restarted the host in MainMenu, so every test here
    /// begins just inside the level.
    /// </summary>
    public LevelTests()
    {
        StartLevel();
    }

    private static string Hud
    {
        get { return Find("Timer").GetComponent<Text>().text; }
    }

    [Fact]
    public void PauseFreezesAndResumesButNotWhileASubScreenIsOpen()
    {
        // A scale other than 1 shows that unpausing restores the earlier scale rather than
        // resetting it.
        Time.timeScale = 0.5f;
        Run("hold P");
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Find("PauseMenu"));
        Run("hold Escape");
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Null(Find("PauseMenu"));

        // Pressing P again while Options is open must not unpause; only Back and then Resume bring
        // the 0.5 back.
        Run("hold P", "click Options", "hold P");
        Assert.NotNull(Find("OptionsScreen"));
        Assert.Equal(0, Time.timeScale);
        Run("click Back", "click Resume");
        Assert.Equal(0.5f, Time.timeScale);
    }

    [Fact]
    public void SlidersSetTheMixerAndSfxPlaysItsSampleOnce()
    {
        // Each click sets a slider to the given value, which the pause menu passes on to the mixer
        // parameter of the same name.
        Run("hold P", "click Options", "click Sound", "click MasterVolume -20", "click MusicVolume -5", "click SFXVolume -10");
        AudioMixer mixer = Find("HUD").GetComponent<TPS_PauseMenu>().audioMixer;
        Assert.True(mixer.GetFloat("MasterVolume", out float master) && master == -20);
        Assert.True(mixer.GetFloat("MusicVolume", out float music) && music == -5);
        Assert.True(mixer.GetFloat("SFXVolume", out float sfx) && sfx == -10);
        Assert.True(Find("HUD").GetComponent<AudioSource>().isPlaying);
        Run("click Back", "click Controls");
        Assert.NotNull(Find("ControlsScreen"));
    }

    [Fact]
    public void EnteringARoomMovesTheCameraClosesTheDoorSwitchesObjectsAndSaves()
    {
        // Walking right from x 19 for 10 frames crosses into room 1, and the 60 frames after let
        // the camera reach about x 35.
        Place(19, 1);
        Run("hold D 10", "wait 60");
        GameObject room = Find("1");
        Assert.Same(room, Find("RoomMovingCamera").GetComponent<TPS_RoomToRoomCamera>().mTarget);
        Assert.Equal(35, Find("RoomMovingCamera").transform.position.x, 1);
        Assert.Same(room.transform.Find("Respawn"), Player.respawnPoint);
        GameObject door = room.transform.Find("Door").gameObject;
        Assert.True(door.GetComponent<Collider>().enabled);
        Assert.Equal("Close", door.GetComponent<Animator>().lastTrigger);
        Assert.True(room.transform.Find("Objects").gameObject.activeSelf);
        Assert.False(Find("0").transform.Find("Objects").gameObject.activeSelf);
        // The save keys hold the room's name and the scene, which the menu's Continue reads back.
        Assert.Equal("1", PlayerPrefs.GetString("room"));
        Assert.Equal("Egypt", PlayerPrefs.GetString("Scene"));
    }

    [Fact]
    public void TheSpikeRisesWithItsClipAndLowersAfterTwiceItsTimer()
    {
        // Placing the player at 25 and then at 35 walks it onto the trap: at 80 frames the spike
        // is still down at -0.6, and at 100 it is up at 0.
        Place(25, 1);
        Place(35, 1);
        Transform spike = Find("Spike").transform;
        Run("wait 80");
        Assert.Equal(-0.6f, spike.position.y, 2);
        Run("wait 20");
        Assert.Equal(0, spike.position.y, 2);
        AudioSource source = Find("SpikeTrap").GetComponent<AudioSource>();
        Assert.Equal("spike", source.clip.name);
        Run("wait 90");
        Assert.Equal(-0.6f, spike.position.y, 2);
        Place(30, 1);
        Place(35, 1);
        Place(30, 1);
        Place(35, 1);
        Run("wait 90");
        Assert.Equal(0, spike.position.y, 2);
    }

    [Fact]
    public void TheCrumblingPlatformDropsThePlayerAndComesBack()
    {
        Place(25, 1);
        // The player rests on the platform at 3.8 after 30 frames; 60 frames later it has dropped
        // below 1.5 and the model's collider is off.
        Place(43, 3.9f);
        Run("wait 30");
        Assert.Equal(3.8f, Player.transform.position.y, 2);
        Run("wait 60");
        Assert.True(Player.transform.position.y < 1.5f);
        Collider model = Find("CrumblingModel").GetComponent<Collider>();
        Assert.False(model.enabled);
        Run("wait 120");
        Assert.True(model.enabled);
        Assert.True(Find("CrumblingPlatform").GetComponent<Collider>().enabled);
    }

    [Fact]
    public void ThePullDrawsThePlayerTowardIt()
    {
        Place(55, 1);
        // Starting at 54.8 with no input, the player must be drawn beyond 55 within 20 frames.
        Place(54.8f, 1);
        Run("wait 20");
        Assert.True(Player.transform.position.x > 55);
    }

    [Fact]
    public void TheJumpPadAndTheLaunchingPlatformThrowThePlayerUp()
    {
        Place(55, 1);
        // Place runs two frames, which is enough for the pad at 66 to lift the player above 1.5.
        Place(66, 1.3f);
        Assert.True(Player.transform.position.y > 1.5f);
        Transform launcher = Find("Launcher").transform;
        Run("wait 100");
        // The launcher travels to x 77 in 100 frames and back to 74 in 150 more.
        Assert.Equal(77, launcher.position.x, 1);
        Place(77, 1);
        Assert.True(Player.moveDirection.y > 5);
        Run("wait 150");
        Assert.Equal(74, launcher.position.x, 1);
        // A z of 2 set by hand must survive the launcher's motion, so its movement leaves z alone.
        launcher.position = new Vector3(74, launcher.position.y, 2);
        Run("wait 100");
        Assert.Equal(2, launcher.position.z);
    }

    [Fact]
    public void PlatformsCarryThePlayerWhileTouchingAndLetGoOnLeaving()
    {
        Place(85, 1);
        foreach (string name in new[] { "MovingPlatform", "Projectile", "SpearShaft" })
        {
            Transform platform = Find(name).transform;
            Place(platform.position.x, platform.position.y + 1.3f);
            // The player may be parented to the platform itself or to one of its direct children,
            // so both are accepted.
            Assert.Contains(platform, new[] { Player.transform.parent, Player.transform.parent.parent });
            Place(platform.position.x, 1);
            Assert.Null(Player.transform.parent);
        }
        Transform moving = Find("MovingPlatform").transform;
        Place(moving.position.x, 4.3f);
        float start = moving.position.x;
        Run("wait 60");
        // Riding for 60 frames moves the player by the platform's own distance, to one decimal
        // place.
        Assert.Equal(moving.position.x - start, Player.transform.position.x - start, 1);
        Place(moving.position.x, 1);
        Transform projectile = Find("Projectile").transform;
        moving.position = new Vector3(moving.position.x, moving.position.y, 2);
        projectile.position = new Vector3(projectile.position.x, projectile.position.y, 2);
        Run("wait 130");
        Assert.Equal(new[] { 2f, 2f }, new[] { moving.position.z, projectile.position.z });
        Place(115, 1);
        Transform seat = Find("Seat").transform;
        Place(seat.position.x, seat.position.y + 1.3f);
        Assert.Same(seat, Player.transform.parent);
    }

    [Fact]
    public void ScenerySwingsFlickersAndTurns()
    {
        Place(3, 1);
        Run("wait 30");
        Assert.NotEqual(0, Find("Chandelier").transform.rotation.z);
        float light = Find("Torch").GetComponent<Light>().intensity;
        Assert.InRange(light, 1.5f, 2.5f);
        Place(115, 1);
        Quaternion before = Find("Wheel").transform.rotation;
        Run("wait 30");
        Assert.NotEqual(before.z, Find("Wheel").transform.rotation.z);
    }

    [Fact]
    public void TheHudShowsRoomDeathsAndTime()
    {
        // A fresh level shows room 0 of 4, no deaths and a zero time with any three millisecond
        // digits.
        Assert.Matches(@"^\s*Room: 0/4 Deaths: 0  Time: 00:00:00:\d{3}$", Hud);
        // Pausing first lets the next frame redraw the text without the timer moving past the
        // value set.
        Run("hold P");
        Find("Timer").GetComponent<TPS_Timer>().time = 3725.5f;
        Run("wait 1");
        // 3725.5 seconds is 1 hour, 2 minutes (120 s) and 5.5 seconds, shown as 01:02:05:500.
        Assert.EndsWith("Time: 01:02:05:500", Hud);
    }

    [Fact]
    public void TheEndFreezesShowsTheWinScreenRanksTheTimeAndClearsTheSave()
    {
        // Two filled slots, 10 and 90, sit on either side of the run's 30 seconds, which the end
        // should insert between them.
        PlayerPrefs.SetFloat("EgyptHighscore1", 10);
        PlayerPrefs.SetFloat("EgyptHighscore2", 90);
        Find("Timer").GetComponent<TPS_Timer>().time = 30;
        Place(115, 1);
        Place(135, 1);
        Assert.Equal(0, Time.timeScale);
        Assert.NotNull(Find("WinScreen"));
        Assert.StartsWith("Your final time was 00:00:30", Find("FinalTime").GetComponent<Text>().text);
        Assert.Equal("You died 0 times", Find("FinalDeaths").GetComponent<Text>().text);
        // The end deletes the Scene key, which leaves Continue nothing to load.
        Assert.False(PlayerPrefs.HasKey("Scene"));
        Assert.Equal(new[] { 10f, 30f, 90f, 0f, 0f }, Scores());

        Run("click MainMenu");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void HighScoresFillEmptySlotsAndKeepTheFastestFirst()
    {
        foreach (float time in new[] { 50f, 70f, 20f })
        {
            SceneManager.LoadScene("Egypt");
            Run("wait 2");
            Find("Timer").GetComponent<TPS_Timer>().time = time;
            Place(115, 1);
            Place(135, 1);
        }
        // Slots are ordered by time rather than by arrival: 50 comes first, 70 goes behind it,
        // then 20 goes in front of both.
        Assert.Equal(new[] { 20f, 50f, 70f, 0f, 0f }, Scores());
    }

    [Fact]
    public void TheKioskTogglesItsOptionsWhoseButtonsSaveMarkAndChangeScene()
    {
        // Standing at x 0 brings up the kiosk prompt; Return then opens and closes its options.
        Place(0, 1);
        Assert.NotNull(Find("KioskPrompt"));
        Run("hold Return");
        Assert.NotNull(Find("KioskOptions"));
        Run("wait 1", "hold Return");
        Assert.Null(Find("KioskOptions"));
        Run("wait 1", "hold Return", "click Complete");
        Assert.Equal(1, PlayerPrefs.GetInt("Egypt"));
        // The Scene key is removed first, so the check after Credits shows that the button writes
        // it.
        PlayerPrefs.DeleteKey("Scene");
        Run("click Credits");
        Assert.Equal("Credits", SceneManager.GetActiveScene().name);
        Assert.Equal("Egypt", PlayerPrefs.GetString("Scene"));
    }

    /// <summary>
    /// Reads the five Egypt slots, 0 where unset, rounded to whole seconds so that the frames Place
    /// runs after the timer is set do not alter the compared values.
    /// </summary>
    private static float[] Scores()
    {
        float[] scores = new float[5];
        for (int i = 0; i < 5; i++)
        {
            scores[i] = (float)System.Math.Round(PlayerPrefs.GetFloat("EgyptHighscore" + (i + 1)));
        }
        return scores;
    }
}
