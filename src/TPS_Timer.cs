/*
 * Each frame adds the elapsed time and splits it into hours, minutes, seconds and milliseconds. It
 * copies the player's deaths and treasures and writes room, deaths and time into this object's
 * Text.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Controls and displays the timer, in addition to rooms collected and room count, and total deaths
/// </summary>
public class TPS_Timer : MonoBehaviour
{
    [SerializeField] private string maxRooms;
    /// <summary>
    /// Public, so TPS_SaveLoad can read it when saving and restore it when loading.
    /// </summary>
    public float time;
    private int hours;
    private int minutes;
    private int seconds;
    private int milliseconds;
    public string displayTime;
    public int deaths;
    public int treasures;
    private GameObject player;

    void Start()
    {
        player = GameObject.Find("Player");
    }

    void Update()
    {
        time += Time.deltaTime;
        hours = (int)(time/3600); 
        // E.g. time 75.25 gives 0 hours, 1 minute, 15 seconds and 250 milliseconds, shown as
        // 00:01:15:250.
        minutes = (int)(time - (hours*3600))/60;
        seconds = (int)(time - ((hours*3600) + (minutes*60)));
        milliseconds = (int)((time - (seconds + (minutes*60) + (hours*3600)))*1000);
        
        displayTime = string.Format("{0:00}:{1:00}:{2:00}:{3:000}", hours, minutes, seconds, milliseconds);

        deaths = player.GetComponent<CG_Player>().deaths;
        treasures = player.GetComponent<CG_Player>().treasures;

        // Shows the name of the player's curRoom object over maxRooms, so curRoom must be set
        // before the first frame.
        gameObject.GetComponent<Text>().text = "        Room: " + player.GetComponent<CG_Player>().curRoom.name + "/" + maxRooms + " Deaths: " + deaths + "  Time: " + displayTime;
    }
}
