using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// moves platform from waypoint to waypoint
/// </summary>
public class TPS_MovingPlatform : MonoBehaviour
{
    [SerializeField] private float pauseTime;

    [SerializeField] private Vector2[] Waypoints;
    private Vector2 position;
    private Vector2 target;
    /// <summary>
    /// Index of the current target. After Start, slot 0 holds the starting position.
    /// </summary>
    private int i;
    [SerializeField] private float travelspeed = 5f;

    private bool move = true;
	
    // Start is called before the first frame update
	void Start()
	{
        i = 1;
        position = transform.position;
        // Puts the starting position at the front, so index 0 can bring the platform back home.
        Vector2[] newWaypoints = new Vector2[Waypoints.Length + 1];
        newWaypoints[0] = transform.position;

        for(int j = 1; j < newWaypoints.Length; j++)
        {
            newWaypoints[j] = Waypoints[j-1];
        }
        Waypoints = newWaypoints;
        // Waypoints after the first are offsets from where the platform is now, not fixed
        // positions.
        target = position + Waypoints[i];
    }

	void Update()
	{
        if (move)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(target.x, target.y, transform.position.z), travelspeed * Time.deltaTime);

            // MoveTowards lands exactly on the target, so exact equality works here.
            if (transform.position.x == target.x && transform.position.y == target.y)
			{
                move = false;
                StartCoroutine(Pause());
            }
        }
	}

    // pause for pauseTime seconds, then move to next waypoint. if waypoint  array ends, return to starting spot
    IEnumerator Pause()
    {
        yield return new WaitForSeconds(pauseTime);
        move = true;
        i++;
        position = this.transform.position;
        // After the last offset, the platform goes back to slot 0, which is an absolute position.
        if (i == Waypoints.Length)
        {
            target = Waypoints[0];
            i = 0;
        }
        else
        {
            // Each offset is added to where the platform has stopped. For example, stopping at
            // (5,0) with offset (0,3) gives (5,3).
            target = position + Waypoints[i];
        }
    }

    /// <summary>
    /// moves player with platform
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Keeps the player riding with the platform.
            other.transform.parent = transform;
        }
    }

    /// <summary>
    /// sets player free when touching ends
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            other.transform.parent = null;
        }
    }
}
