using UnityEngine;
/// <summary>
/// Parallaxing Background Script
/// </summary>
public class TPS_AirportBackground : MonoBehaviour
{
    [SerializeField] private Transform player;
    private float XPos;
    private float YPos;
    private Vector3 start;

    void Start()
    {
        start = this.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Moves at one tenth of the player's speed, in the opposite direction, around the start
        // point. This gives the parallax effect.
        XPos = (player.position.x * -0.1f) + start.x;
        YPos = (player.position.y * -0.1f) + start.y;
        transform.position = new Vector3(XPos, YPos, start.z);
    }
}
