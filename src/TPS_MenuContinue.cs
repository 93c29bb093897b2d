using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the last played session
/// </summary>
public class TPS_MenuContinue : MonoBehaviour
{
    [SerializeField] private GameObject LoadingScreen;
    private CG_Player player;

    private void Start()
    {
        player = GameObject.Find("Player").GetComponent<CG_Player>();

        // prevents player from using the continue button if there is no saved file
        if (PlayerPrefs.HasKey("Scene"))
        {
            GetComponent<Collider>().isTrigger = true;
        }
        else
        {
            GetComponent<Collider>().isTrigger = false;
        }
    }

    // loads the saved game
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // Tells TPS_SaveLoad in the next scene to restore the saved state.
            PlayerPrefs.SetInt("Load", 1);
            SceneManager.LoadSceneAsync(PlayerPrefs.GetString("Scene"));
            // Stops player updates while the scene loads.
            player.update = false;
            LoadingScreen.SetActive(true);
        }
    }
}
