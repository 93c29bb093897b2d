using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Controls Saving and Loading of the player object across unity scenes
/// </summary>
public class TPS_SaveLoad : MonoBehaviour
{
    private CG_Player player;
    private TPS_Timer timer;

    void Start()
    {
        player = GameObject.Find("Player").GetComponent<CG_Player>();
        timer = GameObject.Find("Timer").GetComponent<TPS_Timer>();

        // checks if the game should be loading in a new scene
        if (PlayerPrefs.GetInt("Load") == 1)
        {
            PlayerPrefs.SetInt("Load", 0);
            LoadGame();
        }
    }

    void Update()
    {
        if (player == null)
        {
            player = GameObject.Find("Player").GetComponent<CG_Player>();
        }

        if(timer == null)
        {
            timer = GameObject.Find("Timer").GetComponent<TPS_Timer>();
        }
    }

    /// <summary>
    /// transfers transferrable stats and player properties to new scene
    /// </summary>
    public void LoadGame()
    {
        player.treasures = PlayerPrefs.GetInt("treasures");
        player.deaths = PlayerPrefs.GetInt("deaths");
        timer.time = PlayerPrefs.GetFloat("time");
        // Needs the saved room object to exist by name and to have a child called "Respawn".
        Transform level = GameObject.Find(PlayerPrefs.GetString("room")).transform;
        player.respawnPoint = level.Find("Respawn");
        player.ResetPlayer();
    }

    /// <summary>
    /// trasnfers transferrable stats adn player properties to the PlayerPrefs class to transfer between scenes
    /// </summary>
    public void SaveGame()
    {
        PlayerPrefs.SetInt("treasures", player.treasures);
        PlayerPrefs.SetInt("deaths", player.deaths);
        PlayerPrefs.SetFloat("time", timer.time);
        // Needs curRoom to be set. The room name is saved so LoadGame can find it again.
        PlayerPrefs.SetString("room",player.curRoom.name);
        // Saving a scene name also turns on Continue in the menu.
        PlayerPrefs.SetString("Scene", SceneManager.GetActiveScene().name);
    }
}
