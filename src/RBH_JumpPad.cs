/*
 * Launches the player upward. Entering the trigger zeroes the vertical part of the player's
 * moveDirection and then adds power, so each launch starts from the same upward speed whatever the
 * fall speed.
 */
using UnityEngine;
// bouncy pad
public class RBH_JumpPad : MonoBehaviour
{

    private CG_Player playerLaunch;
    [SerializeField] private float power;

    void Awake()
    {
        playerLaunch = GameObject.Find("Player").GetComponent<CG_Player>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            playerLaunch.moveDirection.y = 0;
            playerLaunch.moveDirection += new Vector2(0, power);
            Debug.Log("Launch" + playerLaunch.moveDirection.y);
            Debug.Log(power);
        }
    }
}
