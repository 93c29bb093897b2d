using UnityEngine;

/// <summary>
/// boolean trap that controls kill and repawn between multiple traps by a single player
/// </summary>
public class TPS_Trap : MonoBehaviour
{
    private bool IsGay = false;
    private GameObject player;

    void OnTriggerEnter(Collider other)
    {
        // Needs the flag to be false before the trap can act.
        if(other.tag == "Player" && IsGay == false)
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
