using UnityEngine;
using UnityEngine.SceneManagement;
/// <summary>
/// controls the end of level triggers and the highscore system at the end
/// </summary>
public class TPS_EndOfLevel : MonoBehaviour
{
    [SerializeField] private Canvas HUD;
    [SerializeField] private TPS_Timer timer;
    private float fTime;

    void OnTriggerEnter(Collider other) 
    {
        if(other.tag == "Player")
        {
            // Marks the level as won, so the pause menu shows the win screen.
            HUD.GetComponent<TPS_PauseMenu>().won = true;
            // Removes the saved scene, so Continue is turned off after finishing the level.
            PlayerPrefs.DeleteKey("Scene");
            fTime = timer.time;
            // Freezes the game. The timer value is read first, so no more time is added.
            Time.timeScale = 0;
            SaveHighscores();
        }
    }

    private void SaveHighscores()
    {
        // Scores are stored per scene as SceneName + "Highscore1" to "Highscore5". A missing key
        // reads as 0.
        string scene = SceneManager.GetActiveScene().name;

        //create temporary array that can house all of the levels highscores
        float[] highscoreValues = new float[6];

        //for each value in the level's highscore, store it to the locally made array
        for (int i = 0; i < 5; i++)
        {
            highscoreValues[i] = PlayerPrefs.GetFloat(scene + "Highscore" + (i + 1));
        }

        //then, get the time from the completed game, and move it into the last empty slot of the highscore array
        highscoreValues[5] = fTime;

        //start at the last element of the array to house half of the bubble sort for organizing the array
        //from least to greatest.
        for (int i = 5; i != 0 ; i--)
        {
            //if the selected element is bigger than the element to the right of it, then swap their places
            //if the selected element is a zero value slot, swap that empty spot out as well.
            if ((highscoreValues[i-1] > highscoreValues[i]) || (highscoreValues[i-1] == 0))
            {
                float x = highscoreValues[i-1];
                highscoreValues[i-1] = highscoreValues[i];
                highscoreValues[i] = x;
            }
            else
            {
                break;
            }
        }

        //after sorting through the highscore array, save the new conjoined array to the player prefs.
        for (int i = 0; i < 5; i++)
        {
            PlayerPrefs.SetFloat(scene + "Highscore" + (i + 1), highscoreValues[i]);
        }
    }
}
