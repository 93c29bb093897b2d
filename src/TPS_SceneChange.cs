using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// controls changing scenes, used only in the main menu for playing the game
/// </summary>
public class TPS_SceneChange : MonoBehaviour
{
    private TPS_SaveLoad data;
    // Start is called before the first frame update
    void Start()
    {
        data = GameObject.Find("Data").GetComponent<TPS_SaveLoad>();
    }

    void Update()
    {
        if(data == null)
        {
            data = GameObject.Find("Data").GetComponent<TPS_SaveLoad>();
        }
    }

    /// <summary>
    /// Method that switches scenes but saves the data before changing
    /// </summary>
    public void ChangeScene(string SceneName)
    {
        // Resets the time scale, because a pause or a win may have set it to 0.
        Time.timeScale = 1;
        // Saves before the load, while this scene's player still exists.
        data.SaveGame();
        SceneManager.LoadScene(SceneName);
    }

    public void SetCompleteLevel(string levelName)
    {
        // Marks the level as done by storing 1 under the level's name.
        PlayerPrefs.SetInt(levelName, 1);
    }
}
