/*
 * Plays the player character from the menu or the level and checks its motion through position,
 * moveDirection, local scale and the Animator's last trigger. Each assertion reads the state right
 * after the frames its commands ran.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The player's moves: walk, jump, crouch, fall, dash, wall grab, death and respawn.
/// </summary>
public class PlayerTests : Play
{
    [Fact]
    public void WalksJumpsCrouchesLandsAndFallsNoFasterThanTheCap()
    {
        Run("hold D 30");
        Assert.True(Player.transform.position.x > 3);
        Run("hold A 60");
        Assert.True(Player.transform.position.x < 0);
        Run("hold J", "wait 10");
        Assert.True(Player.transform.position.y > 2.5f);
        Run("wait 40");
        Assert.Equal(1, Player.transform.position.y, 2);
        Assert.Equal("Land", Player.GetComponent<Animator>().lastTrigger);
        Run("hold Semicolon");
        // Crouching shrinks the height to 0.65 only while the key is held; one frame after release
        // it is 1 again.
        Assert.Equal(0.65f, Player.transform.localScale.y);
        Run("wait 1");
        Assert.Equal(1, Player.transform.localScale.y);

        Place(0, 30);
        for (int frame = 0; frame < 60; frame++)
        {
            Run("wait 1");
            // On each frame of the fall, the speed may go below -20 only by 100 times the frame
            // time.
            Assert.True(Player.moveDirection.y >= -20 - 100 * Engine.FrameTime);
        }
    }

    [Fact]
    public void DashBurstsShakesTheCameraAndItsParticlesGoAway()
    {
        Transform camera = Find("Camera").transform;
        Vector3 rest = camera.localPosition;
        Run("wait 30", "hold L");
        Assert.Equal(8, Player.moveDirection.x, 1);
        Run("wait 3");
        Assert.NotEmpty(Object.FindObjectsOfType<RBH_ParticleSystem>());
        Run("wait 60");
        Assert.Empty(Object.FindObjectsOfType<RBH_ParticleSystem>());
        // The shake must leave the camera exactly where it rested, for side and down dashes alike.
        Assert.Equal(rest.x, camera.localPosition.x);
        Assert.Equal(rest.y, camera.localPosition.y);
        Run("hold S,L", "wait 5", "hold S,L", "wait 60");
        Assert.Equal(rest.x, camera.localPosition.x);
        Assert.Equal(rest.y, camera.localPosition.y);
        Run("hold LeftArrow 20", "wait 30", "hold L");
        Assert.Equal(-8, Player.moveDirection.x, 1);
    }

    [Fact]
    public void TheDashIsSpentInTheAirAndGivenBackOnLanding()
    {
        Run("wait 30", "hold J", "wait 5", "hold W,L");
        Assert.True(Player.moveDirection.y > 7);
        // The second dash in the same jump is already spent, so pressing left barely moves the
        // player.
        Run("wait 5", "hold A,L");
        Assert.True(Player.moveDirection.x > -2);
        Run("wait 60", "hold A,L");
        // After landing, the dash is back and reaches the full -8.
        Assert.Equal(-8, Player.moveDirection.x, 1);
        Run("wait 60", "hold S,L", "wait 1", "hold L", "wait 60", "hold J", "wait 10");
        Assert.True(Player.transform.position.y > 2.5f);
    }

    [Fact]
    public void GrabsSlidesClimbsAndJumpsOffAWall()
    {
        StartLevel();
        Run("hold A 20", "hold A,J", "hold A 3", "hold A,K 5");
        float held = Player.transform.position.y;
        Run("hold A,K 30");
        float slid = held - Player.transform.position.y;
        // Holding grab slows the slide to between 0.01 and 1.5 over 30 frames.
        Assert.InRange(slid, 0.01f, 1.5f);
        Run("hold A,K,W 20");
        Assert.True(Player.transform.position.y > held);
        Run("hold A,J");
        // Jumping off a wall on the left throws the player right at 35.
        Assert.Equal(35, Player.moveDirection.x, 1);
    }

    [Fact]
    public void ATrapKillsAndTheKillClipRespawnsWithOneDeathMore()
    {
        StartLevel();
        Place(25, 1);
        Run("hold D 40");
        Assert.False(Player.IsAlive);
        Assert.Equal("Kill", Player.GetComponent<Animator>().lastTrigger);
        Run("wait 40");
        Assert.True(Player.IsAlive);
        Assert.Equal(1, Player.deaths);
        // The player reappears at x 23, y 1 after 40 frames.
        Assert.Equal(new[] { 23f, 1f }, new[] { Player.transform.position.x, Player.transform.position.y });
    }
}
