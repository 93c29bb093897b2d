/*
 * Quits the application when the player enters this trigger; Quit can also be called directly.
 */
using UnityEngine;

/// <summary>
/// Closes the application
/// </summary>
public class TPS_MenuExit : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            Quit();
        }
    }

    public void Quit()
    {
        Debug.Log("Game Quit");
        Application.Quit();
    }
}
