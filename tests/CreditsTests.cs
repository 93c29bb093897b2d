/*
 * Loads the Credits scene and checks the luggage crossing it: spawn timing, leftward motion,
 * carrying a player who stands on it, and hiding it far enough along.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CreditsTests : Play
{
    [Fact]
    public void LuggageSpawnsEveryIntervalMovesLeftAndIsHiddenPastItsDistanceDroppingItsRider()
    {
        SceneManager.LoadScene("Credits");
        Run("wait 2");
        Assert.Null(Find("Luggage1"));
        Run("wait 125");
        Transform bag = Find("Luggage1").transform;
        Assert.InRange(bag.position.x, 29, 30);
        Assert.Null(Find("Luggage2"));
        Run("wait 120");
        Assert.NotNull(Find("Luggage2"));
        Place(bag.position.x, bag.position.y + 1.3f);
        Assert.Same(bag, Player.transform.parent);
        // Once the bag is hidden, its rider must be unparented and still active.
        Run("wait 330");
        Assert.False(bag.gameObject.activeSelf);
        Assert.Null(Player.transform.parent);
        Assert.True(Player.gameObject.activeInHierarchy);
    }
}
