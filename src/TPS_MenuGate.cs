using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Allows player to start a new game 
/// </summary>
public class TPS_MenuGate : MonoBehaviour
{
    [SerializeField] private string scene; 
    [SerializeField] private GameObject load;
    [SerializeField] private CG_Player player;
    [SerializeField] private GameObject text;

    private bool selected = false;
    /// <summary>
    /// Shows text to prompt player to enter
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        text.SetActive(true);
    }

    /// <summary>
    /// Sets input value used in load scene to zero and loads and new game
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        // The selected flag stops a held Submit from loading the scene again on later frames.
        if(other.tag == "Player" && Input.GetButton("Submit") && selected == false)
        {
            // Resets the time scale, which may still be 0 from a pause or a win.
            Time.timeScale = 1;
            // A new game must not restore old saved state.
            PlayerPrefs.SetInt("Load", 0);
            SceneManager.LoadSceneAsync(scene);
            load.SetActive(true);
            player.update = false;
            selected = true;
        }
    }

    /// <summary>
    /// hides text
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        text.SetActive(false);
    }
}
