using UnityEngine;

/// <summary>
/// allows a player to create a save file for continue from main menu
/// </summary>
public class TPS_Kiosk : MonoBehaviour
{
    [SerializeField] private GameObject text;
    [SerializeField] private GameObject options;
    [SerializeField] private CG_Player player;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// show text
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        // Shows the prompt for any collider that enters, not only the player.
        text.SetActive(true);
    }

    /// <summary>
    /// shows options and allows player to create save file
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        // GetButtonDown is true for just one frame, so each press toggles the options once.
        if(other.tag == "Player" && Input.GetButtonDown("Submit"))
        {
            if(options.activeSelf == false)
            {
                options.SetActive(true);
            }
            else
            {
                options.SetActive(false);
            }
        }
    }

    /// <summary>
    /// hides text
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        // Hides the prompt when any collider leaves.
        text.SetActive(false);
    }
}
