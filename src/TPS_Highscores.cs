/*
 * Fills the five leaderboard TextMesh entries with the saved EgyptHighscore1 to EgyptHighscore5
 * times, each formatted as hours:minutes:seconds:milliseconds.
 */
using UnityEngine;
/// <summary>
/// displays the highscores on the main menu as a leaderboard
/// </summary>
public class TPS_Highscores : MonoBehaviour
{
    [SerializeField] private TextMesh[] EgyptEntries;

    private float time;
    private int hours;
    private int minutes;
    private int seconds;
    private int milliseconds;

    private string displayTime;

    private void Start()
    {
        for (int i = 0; i < 5; i++)
        {
            time = PlayerPrefs.GetFloat("EgyptHighscore" + (i + 1));

            // E.g. 3725.5 seconds gives 1 hour, 2 minutes, 5 seconds and 500 milliseconds. A
            // missing key reads as 0 and shows as 00:00:00:000.
            hours = (int)time / 3600;
            minutes = ((int)time - (hours * 3600)) / 60;
            seconds = (int)time - ((hours * 3600) + (minutes * 60));
            milliseconds = (int)((time - (seconds + (minutes * 60) + (hours * 3600))) * 1000);

            displayTime = string.Format("{0:00}:{1:00}:{2:00}:{3:000}", hours, minutes, seconds, milliseconds);

            EgyptEntries[i].text = (i+1) + ": " + displayTime;
        }
    }
}
