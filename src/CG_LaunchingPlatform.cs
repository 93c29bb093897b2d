using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves between waypoints, pausing at each one; every waypoint after the first is an offset from
/// where the platform stopped.
/// </summary>
public class CG_LaunchingPlatform : MonoBehaviour
{
    [SerializeField]
    private float travelspeed = 5; //I have this here so that I can manually change the speed in the editor
    [SerializeField]
    private float pauseTime; //Time between waypoints
    [SerializeField]
    private Vector2[] Waypoints;//List of waypoints

    private Vector2 position; //Object's position
    private Vector2 target; 
    private int i; //Index position if the waypoints list
    private bool move = true;

    void Start()
    {   
        i = 1; //Starts at 1 so that the object can go from Waypoints[0] to Waypoints[1]
        position = transform.position;

        //Containers for waypoints
        Vector2[] waypts = new Vector2[Waypoints.Length + 1];

        waypts[0] = transform.position;

        for (int j = 1; j < waypts.Length; j++)
        {
            waypts[j] = Waypoints[j - 1];
        }

        Waypoints = waypts;
        // Position plus offset, e.g. start (2,0) with first offset (3,0) gives target (5,0).
        target = position + Waypoints[i];
    }

    void Update()
    {
        if (move)
        {
            transform.position = Vector3.MoveTowards(transform.position, new Vector3(target.x, target.y, transform.position.z), travelspeed * Time.deltaTime);

            // Exact match works because MoveTowards lands on the target once the remaining
            // distance is within one step.
            if (transform.position.x == target.x && transform.position.y == target.y)
            {
                move = false;
                StartCoroutine(Pause());
            }
        }
    }

    IEnumerator Pause()
    {
        yield return new WaitForSeconds(pauseTime);
        move = true;
        i++;
        position = transform.position;

        // After the last offset the target is the absolute start position in slot 0, not an
        // offset.
        if(i == Waypoints.Length)
        {
            target = Waypoints[0];
            i = 0;
        }
        else
        {
            target = position + Waypoints[i];
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            // Sets the player's upward speed directly, which the player's own gravity then slows.
            other.GetComponent<CG_Player>().moveDirection.y = 10;
        }
    }

    /// <summary>
    /// The second Translate moves nothing, so only the first step has an effect.
    /// </summary>
    IEnumerator Launch(Transform collision)
    {
        collision.Translate(Vector3.up * 10f);

        yield return new WaitForSeconds(0.5f);
        collision.Translate(Vector3.up * 0f);

    }
}
