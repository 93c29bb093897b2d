using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CG_SpikeTrap : MonoBehaviour
{
    [SerializeField]
    private GameObject trap;
    [SerializeField]
    private float timer = 1.5f; //time between traps
    [SerializeField]
    private float raise = 0.6f; //how high the spike goes

    [SerializeField]
    private AudioClip spikeClip;

    private AudioSource audioSource;
    private bool cycling;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
    }

    /// <summary>
    /// An entry starts a raise and lower pair unless one is still running.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && !cycling)
        {
            cycling = true;
            StartCoroutine(DelayUp());
            StartCoroutine(DelayDown());
        }
    }

    IEnumerator DelayUp()
    {
        yield return new WaitForSeconds(timer);
        trap.transform.Translate(0, raise, 0);
        PlaySpikeClip();
        // Sets the collider size to (1,1,1) only while raised.
        trap.GetComponent<BoxCollider>().size = new Vector3(1, 1, 1); //makes collider bigger so player has enough time to react
    }

    IEnumerator DelayDown()
    {
        // Lowers the trap one timer after it rose, e.g. up at 1.5 seconds and down at 3.
        yield return new WaitForSeconds(timer * 2);
        trap.transform.Translate(0, -raise, 0);
        trap.GetComponent<BoxCollider>().size = new Vector3(0, 0, 0); //makes collider tiny so player can actually walk by
        cycling = false;
    }

    private void PlaySpikeClip()
    {
        // Plays only if an AudioSource exists.
        if (GetComponent<AudioSource>() != null)
        {
            audioSource.clip = spikeClip;
            audioSource.Play();
        }
    }
}
