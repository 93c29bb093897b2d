using UnityEngine;

/// <summary>
/// allows a player to create a save file for continue from main menu
/// </summary>
public class TPS_Kiosk : MonoBehaviour
{
    [SerializeField] private GameObject text;
    [SerializeField] private GameObject options;
    [SerializeField] private CG_Player player;
    private bool playerInside;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // GetButtonDown is true for just one frame, so reading it here, once a frame, toggles the
        // options once for each press.
        if(playerInside && Input.GetButtonDown("Submit"))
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
    /// show text
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        // Shows the prompt for any collider that enters, not only the player.
        text.SetActive(true);
    }

    /// <summary>
    /// lets the player, while here, show options and create a save file
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        // Physics steps may come zero or several times a frame, so this only notes that the
        // player stands here and Update reads the press.
        if(other.tag == "Player")
        {
            playerInside = true;
        }
    }

    /// <summary>
    /// hides text
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        // Hides the prompt when any collider leaves.
        text.SetActive(false);
        if(other.tag == "Player")
        {
            playerInside = false;
        }
    }
}
