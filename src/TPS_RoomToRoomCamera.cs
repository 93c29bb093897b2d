using UnityEngine;

/// <summary>
/// sliding camera to rooms
/// </summary>
public class TPS_RoomToRoomCamera : MonoBehaviour
{
    public GameObject mTarget;
    [SerializeField] private bool SlowTransition;
    
    private Transform trans;
    private float lerpAmount;
    // Start is called before the first frame update
    void Start()
    {
        trans = GetComponent<Transform>();
        lerpAmount = 0.2f; 
    }

    // Update is called once per frame
    void Update()
    {
        if(SlowTransition == true)
        {
            lerpAmount = 0.03f;
        }
        else
        {
            lerpAmount = 0.2f;
        }
        // Runs every frame, so mTarget must always be set.
        ChangeRooms(mTarget);
    }

    private void ChangeRooms(GameObject room)
	{
		// Uses the room's local point (0,0,-10), which puts the camera 10 units in front of it.
		Vector3 endPos = room.transform.TransformPoint(new Vector3(0, 0, -10));
		// Moves a fixed share of the remaining distance each frame. For example, 0.2 covers 20%.
		// This depends on frame rate.
		trans.position = Vector3.Lerp(trans.position, endPos, lerpAmount);

	}
}
