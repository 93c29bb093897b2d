using UnityEngine;

/// <summary>
/// boolean trap that controls kill and repawn between multiple traps by a single player
/// </summary>
public class TPS_Trap : MonoBehaviour
{
    private bool IsDisabled = false;
    private GameObject player;

    void OnTriggerEnter(Collider other)
    {
        // Acts only while the trap is not disabled.
        if(other.tag == "Player" && IsDisabled == false)
        {
            player = other.gameObject;
            // Only calls PreKill on a living player, so overlapping traps do not kill twice.
            if(player.GetComponent<CG_Player>().IsAlive)
            {
                other.GetComponent<CG_Player>().PreKill();
            }
        }
    }
}
