/*
 * Shuttles this object from its start point A to an offset point B, pausing pauseTime at each end.
 * Update moves toward B while AtoB is set, and arrival starts Pause, which flips AtoB. With AtoB
 * cleared, the object snaps straight back to A. That snap counts as arriving at A in the same
 * frame and starts the next pause.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class RBH_Projectile : MonoBehaviour
{
    private Vector2 A = Vector2.zero;
    private Vector2 B = Vector2.zero;
    private GameObject player;
    [SerializeField] private float travelspeed = 5f;
    [SerializeField] private float pauseTime;
    [SerializeField] private float HorizontalTravelDistance;
    [SerializeField] private float VerticalTravelDistance;
    // Lerp info
    private bool AtoB = true;
    // Start is called before the first frame update
    void Start()
	{
		A = new Vector2(transform.position.x, transform.position.y);
		// E.g. a start of (2,1) with horizontal 4 and vertical 0 gives B at (6,1).
		B = new Vector2(transform.position.x + HorizontalTravelDistance, transform.position.y + VerticalTravelDistance);
		player = GameObject.Find("Player");
	}

    private bool move = true;

	// Update is called once per frame
	void Update()
	{
        if (move)
		{
			if (AtoB == true)
			{
				transform.position = Vector3.MoveTowards(transform.position, new Vector3(B.x, B.y, transform.position.z), travelspeed * Time.deltaTime);
			}
			else if (transform.position.x == B.x && transform.position.y == B.y)
			{
				// The player is unparented before the snap, so a player riding as a child is not
				// carried back to A.
				if (player != null) {
					player.transform.parent = null;
				}
				transform.position = new Vector3(A.x, A.y, transform.position.z);
            }

			if (AtoB == true)
			{
				if (transform.position.x == B.x && transform.position.y == B.y)
				{
                    // Clearing move stops Update from starting a second Pause while this one
                    // waits.
                    move = false;
                    StartCoroutine(Pause());
				}
            }

			if (AtoB == false)
			{
				if (transform.position.x == A.x && transform.position.y == A.y)
				{
                    move = false;
                    StartCoroutine(Pause());
				}
			}
        }
	}

    IEnumerator Pause()
    {
        yield return new WaitForSeconds(pauseTime);
        if (AtoB == true)
        {
            AtoB = false;
        }
        else
        {
            AtoB = true;
        }

        move = true;
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            other.transform.parent = null;
            // Clearing player makes later snaps skip the unparent step.
            player = null;
        }
    }
}
