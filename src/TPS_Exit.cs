using UnityEngine;

/// <summary>
/// Controls the exit buttons on the pause menu and main menu
/// </summary>
public class TPS_Exit : MonoBehaviour
{
    /// <summary>
    /// closes the application
    /// </summary>
    public void ExitGame()
    {
        // Has no effect in the editor.
        Application.Quit();
    }
}
