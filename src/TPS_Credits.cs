using UnityEngine;
/// <summary>
/// Controls backgound movement for the numbered credits. 
/// Spawn, despawn luggage and moving it across the screen
/// </summary>
public class TPS_Credits : MonoBehaviour
{
    /// <summary>
    /// Reuses a fixed pool of luggage objects instead of creating new ones.
    /// </summary>
    [SerializeField] private GameObject[] luggage;
    [SerializeField] private float distance;
    [SerializeField] private int interval;
    [SerializeField] private float speed;

    private float count;
    private int next;
    void Start()
    {
        // Hides the whole pool at start, so only spawned luggage is shown.
        for(int i = 0; i < luggage.Length; i++)
        {
            luggage[i].SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // spawn the luggage after "interval" seconds
        if(count >= interval)
        {
            count = 0;
            // next wraps after the loop below, so it stays in range even when the pool is used up.
            Spawn(luggage[next]);
            next++;
        }

        // loop though luggage array
        for (int i = 0; i < luggage.Length; i++)
        {
            // despawn luggage once it has travelled "distance"
            if (luggage[i].activeSelf == true)
            {
                // The distance is measured back from the spawner, because luggage moves left.
                if (transform.position.x - luggage[i].transform.position.x >= distance)
                {
                    Despawn(luggage[i]);
                    // Skips moving luggage that was just hidden.
                    continue;
                }
            }

            // movespeed
            if (luggage[i].activeSelf)
            {
                luggage[i].transform.position = new Vector3(luggage[i].transform.position.x - (speed * Time.deltaTime), luggage[i].transform.position.y, luggage[i].transform.position.z);
            }

        }

        // resets luggage loop for infinit background
        if (next > luggage.Length - 1)
        {
            next = 0;
        }

        // Adds the frame time after the check, so the first spawn happens after one full interval.
        count += Time.deltaTime;
    }

    /// <summary>
    /// spawn luggage object
    /// </summary>
    private void Spawn(GameObject obj)
    {
        obj.transform.position = transform.position;
        obj.SetActive(true);
    }

    /// <summary>
    /// despawn luggage object, detach player from luggage platform
    /// </summary>
    private void Despawn(GameObject obj)
    {
        obj.SetActive(false);
        // Unparents the player before the platform disappears, so they are not hidden along with
        // it.
        foreach (Transform child in obj.transform)
        {
            if (child.tag == "Player")
            {
                child.parent = null;
                break;
            }
        }
    }
}
