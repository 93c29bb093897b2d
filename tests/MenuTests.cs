/*
 * Checks the main menu scene through the host's commands: key bindings held by the CG_GM manager
 * and saved in PlayerPrefs, the panels, the score board, starting or continuing a game, the
 * Airport backdrop and quitting.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The main menu: bindings, rebinding, panels, high scores, new game, continue and quit.
/// </summary>
public class MenuTests : Play
{
    [Fact]
    public void BindingsLoadAtStartAndOneManagerSurvivesSceneLoads()
    {
        // The defaults are W, S, A and D for direction, then J, K, L and semicolon for jump, grab,
        // dash and crouch.
        CG_GM first = CG_GM.Gm;
        Assert.Equal(new[] { KeyCode.W, KeyCode.S, KeyCode.A, KeyCode.D, KeyCode.J, KeyCode.K, KeyCode.L, KeyCode.Semicolon },
            new[] { first.up, first.down, first.left, first.right, first.jump, first.grab, first.dash, first.crouch });
        StartLevel();
        Run("wait 2");
        Assert.Equal("Egypt", SceneManager.GetActiveScene().name);
        // Loading Egypt must leave exactly one manager, the same instance.
        Assert.Same(first, Object.FindObjectsOfType<CG_GM>().Single());
    }

    [Fact]
    public void RebindingAKeyShowsSavesAndDrivesThePlayer()
    {
        // The action is given in lower case but saved under the key Jump and shown as the key's
        // name, Q.
        Run("click Controls", "click Rebind jump", "hold Q");
        Run("wait 2");
        Assert.Equal("Q", Find("JumpB").GetComponentInChildren<Text>().text);
        Assert.Equal("Q", PlayerPrefs.GetString("Jump"));
        Run("hold Q", "wait 5");
        Assert.True(Player.transform.position.y > 1.5f);
    }

    [Fact]
    public void ARebindUnderAnotherNameChangesNothingAndANewManagerReadsTheSavedKey()
    {
        // An unknown action name such as leap leaves jump on J and writes no Jump key.
        Run("click Controls", "click Rebind leap", "hold Q", "wait 2");
        Assert.Equal(KeyCode.J, CG_GM.Gm.jump);
        Assert.False(PlayerPrefs.HasKey("Jump"));

        Run("click Rebind dash", "hold Z", "wait 2");
        // Destroying the manager and starting over makes a new one, which must read Z back from
        // the saved binding.
        Object.Destroy(CG_GM.Gm.gameObject);
        StartLevel();
        Run("wait 2");
        Assert.Equal(KeyCode.Z, CG_GM.Gm.dash);
    }

    [Fact]
    public void OptionsOpenControlsAndSoundAndGoBack()
    {
        Run("click Controls");
        Assert.NotNull(Find("ControlsMenu"));
        Assert.Null(Find("Options"));
        Run("click Back", "click Sound");
        Assert.NotNull(Find("SoundMenu"));
        Run("click Back");
        Assert.NotNull(Find("Options"));
        Assert.Null(Find("SoundMenu"));
    }

    [Fact]
    public void TheBoardShowsEgyptsFiveBestTimes()
    {
        PlayerPrefs.SetFloat("EgyptHighscore1", 3725.5f);
        PlayerPrefs.SetFloat("EgyptHighscore2", 65.25f);
        SceneManager.LoadScene("MainMenu");
        Run("wait 2");
        Assert.Equal("1: 01:02:05:500", Find("Best1").GetComponent<TextMesh>().text);
        Assert.Equal("2: 00:01:05:250", Find("Best2").GetComponent<TextMesh>().text);
        Assert.Equal("5: 00:00:00:000", Find("Best5").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void SubmitAtTheGateStartsANewGameBehindTheLoadingScreen()
    {
        PlayerPrefs.SetInt("deaths", 4);
        // Walking right for 75 frames reaches the gate, and Return there loads Egypt within that
        // one command.
        Run("hold D 75");
        Host.Execute("hold Return");
        Assert.Equal("Egypt", SceneManager.GetActiveScene().name);
        Run("wait 2");
        // A stored death count of 4 must be reset, so a new game starts clean in room 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Load"));
        Assert.Equal(0, Player.deaths);
        Assert.Equal("0", Player.curRoom.name);
    }

    [Fact]
    public void ContinueRestoresTheSavedGameAndBlocksWithoutOne()
    {
        // Without a save, walking left for 90 frames stops short of x -7.1 and stays in the menu.
        Run("hold A 90");
        Assert.True(Player.transform.position.x > -7.1f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);

        PlayerPrefs.SetString("Scene", "Egypt");
        PlayerPrefs.SetString("room", "2");
        PlayerPrefs.SetInt("deaths", 3);
        PlayerPrefs.SetFloat("time", 50);
        SceneManager.LoadScene("MainMenu");
        // With Scene, room, deaths and time saved, the same walk loads Egypt into room 2 with
        // those values.
        Run("wait 2", "hold A 90", "wait 3");
        Assert.Equal("Egypt", SceneManager.GetActiveScene().name);
        Assert.Equal("2", Player.curRoom.name);
        Assert.Equal(3, Player.deaths);
        Assert.InRange(Player.transform.position.x, 50, 56);
        Assert.True(Find("Timer").GetComponent<TPS_Timer>().time >= 50);
    }

    [Fact]
    public void TheAirportMovesAgainstThePlayerAndSpawnsMovesAndDropsPlanes()
    {
        Run("hold D 40");
        Transform airport = Find("Airport").transform;
        // The backdrop sits at 10 minus a tenth of the player's x; for example, at x 20 it is at
        // 8.
        Assert.Equal(10 - 0.1f * Player.transform.position.x, airport.position.x, 3);
        int frames = 0;
        // Waits up to 1500 frames for the first plane, then expects it to move left and, 500
        // frames on, to be destroyed or back to the right of where it spawned.
        while (airport.childCount == 0 && frames++ < 1500)
        {
            Run("wait 1");
        }
        Transform plane = airport.GetChild(0);
        float spawned = plane.position.x;
        Run("wait 30");
        Assert.True(plane.position.x < spawned - 2);
        Run("wait 500");
        Assert.True(plane == null || plane.position.x > spawned);
    }

    [Fact]
    public void TheExitDoorAndTheQuitButtonEndTheGame()
    {
        Run("hold D 200");
        Assert.True(Engine.Quitting);
        Host.Start();
        Run("click Quit");
        Assert.True(Engine.Quitting);
    }
}
