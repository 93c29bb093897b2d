/*
 * Carries the player with this object by parenting the player to it while inside the trigger and
 * unparenting it on exit.
 */
using UnityEngine;

/// <summary>
/// Mimics indiana jones luggage
/// </summary>
public class RBH_LuggagePlatform : MonoBehaviour
{
    private void OnTriggerStay(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            other.transform.parent = transform;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            other.transform.parent = null;
        }
    }

}
