/*
 * Keeps at most one copy of obj alive as a child of this object and slides it horizontally each
 * frame. Once the copy passes distance, it is destroyed and canSpawn allows a new spawn. While
 * canSpawn is set, each frame rolls an integer from 0 to 999, so spawnRate acts as a per-frame
 * chance out of a thousand.
 */
using UnityEngine;
/// <summary>
/// Script for the Plainfield Background Scene
/// </summary>
public class TPS_BackgroundSpawning : MonoBehaviour
{
    [SerializeField] private float distance;
    [SerializeField] private int spawnRate;
    [SerializeField] private GameObject obj;
    [SerializeField] private float speed;
    [SerializeField] private bool left;

    private GameObject cur;
    private bool canSpawn = true;

    /// <summary>
    /// allows objects to spawn on start
    /// </summary>
    void Start()
    {
        canSpawn = true;
    }

    /// <summary>
    /// controls spawning and despawning of objects in scene
    /// </summary>
    void Update()
    {
        if(canSpawn == true)
        {
            int rand = Random.Range(0, 1000);
            // The check is inclusive: spawnRate 9 passes on 10 of the 1000 values, a 1% chance
            // each frame, and a negative value never spawns.
            if(rand <= spawnRate)
            {
                Spawn();
                canSpawn = false;
            }
        }
        else if(cur != null)
        {
            if (left == true)
            {
                cur.transform.position = new Vector3(cur.transform.position.x - (speed * Time.deltaTime), cur.transform.position.y, cur.transform.position.z);
            }
            else
            {
                cur.transform.position = new Vector3(cur.transform.position.x + (speed * Time.deltaTime), cur.transform.position.y, cur.transform.position.z);
            }
            if (left == false)
            {
                // distance is compared with the copy's world x, not with how far it has travelled.
                // Moving right, the copy goes once x exceeds distance; moving left, once x drops
                // below it.
                if (cur.transform.position.x > distance)
                {
                    Destroy(cur);
                    canSpawn = true;
                }
            }
            if (left == true)
            {
                if (cur.transform.position.x < distance)
                {
                    Destroy(cur);
                    canSpawn = true;
                }
            }
        }
    }

    private void Spawn()
    {
        cur = Instantiate(obj, transform);
    }
}
