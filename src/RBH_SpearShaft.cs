using UnityEngine;
/// <summary>
/// Mimics indiana jones luggage in Temple of Doom
/// </summary>
public class RBH_SpearShaft : MonoBehaviour
{
    private void OnTriggerStay(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            // Keeps the player parented while touching, so they move with the shaft.
            other.transform.parent = transform;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            // Releases the player when they step off.
            other.transform.parent = null;
        }

    }
}
