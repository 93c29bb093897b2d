using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Used by checkpoints to control sliding camera
/// </summary>
public class TPS_PlayerCheck : MonoBehaviour
{
    private GameObject cam;
    private TPS_RoomToRoomCamera scr;
    [SerializeField] private TPS_SaveLoad data;
    [SerializeField] private Transform respawn;
    [SerializeField] private GameObject activeObjects;
    [SerializeField] private GameObject door;
    [SerializeField] private bool IsMenu;

    [SerializeField] private GameObject invisWall;
    // Start is called before the first frame update
    void Start()
    {
        // Needs a camera object named "RoomMovingCamera" in the scene.
        cam = GameObject.Find("RoomMovingCamera");
        scr = cam.GetComponent<TPS_RoomToRoomCamera>();

        // door activation
        if(IsMenu == false)
        {
            if(door != null)
            {
                // The door starts without a collider and only blocks once the room has been
                // entered.
                door.GetComponent<Collider>().enabled = false;
            }
            // Room objects stay off until the player enters.
            activeObjects.SetActive(false);
        }
    }

    void Update()
    {
        if(data == null && IsMenu == false)
        {
            // Looks up the Data object each frame until it is found.
            data = GameObject.Find("Data").GetComponent<TPS_SaveLoad>();
        }
    }
    /// <summary>
    /// Slides the camera to the room entered, sets the respawn point, starts close door animations, loads and saves data
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            // Sends the sliding camera to this room.
            scr.mTarget = gameObject;
            other.GetComponent<CG_Player>().respawnPoint = respawn;
            if(IsMenu == false)
            {
                if(door != null)
                {
                    door.GetComponent<Animator>().SetTrigger("Close");
                    door.GetComponent<Collider>().enabled = true;
                }
                // Resets the player before the room is set and the game is saved.
                other.GetComponent<CG_Player>().ResetPlayer();
                other.GetComponent<CG_Player>().curRoom = gameObject;
                activeObjects.SetActive(true);
                // Saves after curRoom is set, so the saved room name is this room.
                data.SaveGame();
                if(invisWall != null)
                {
                    invisWall.GetComponent<Collider>().enabled = true;
                }
            }         
        }
    }

    /// <summary>
    /// disables ancillary objects as player leaves room
    /// </summary>
    private void OnTriggerExit(Collider other) 
    {
        if(other.tag == "Player")
        {
            if(IsMenu == false)
            {
                // Turns room objects off when the player leaves.
                activeObjects.SetActive(false);
            }
        }    
    }
}
