using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example afresh in MainMenu and plays it with the README's commands.
/// </summary>
public abstract class Play
{
    protected Play()
    {
        Host.Output = TextWriter.Null;
        Host.Start();
    }

    protected static CG_Player Player
    {
        get { return GameObject.Find("Player").GetComponent<CG_Player>(); }
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Host.Execute(line);
        }
    }

    /// <summary>
    /// Walks from the menu through the gate into the level.
    /// </summary>
    protected static void StartLevel()
    {
        Run("hold D 75", "hold Return", "wait 3");
    }

    /// <summary>
    /// Puts the player, at rest, at a spot of the level, as if it had walked there.
    /// </summary>
    protected static void Place(float x, float y)
    {
        Player.transform.position = new Vector3(x, y, 0);
        Player.moveDirection = Vector2.zero;
        Run("wait 2");
    }

    protected static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }
}
