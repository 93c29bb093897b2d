/*
 * Makes the attached light flicker. Update starts one Flicker coroutine at a time. Each run sets a
 * random intensity within half a unit of the clamped base level, then waits 0.1 seconds before the
 * next run may start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GK_TorchFlicker : MonoBehaviour
{
    [SerializeField] private float minIntensity;
    [SerializeField] private float maxIntensity;

    private Light torch;
    private float curIntensity;
    private bool isFinished;

    // Start is called before the first frame update
    void Start()
    {
        torch = GetComponent<Light>();
        curIntensity = torch.intensity;
        // Starting as true lets the first Update launch the first flicker.
        isFinished = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isFinished)
        {
            isFinished = false;
            StartCoroutine(Flicker());
        }
    }

    IEnumerator Flicker()
    {
        // The base level is read from the light only in Start, so this clamp keeps it inside the
        // serialized range; e.g. 0.5 with a minimum of 1 becomes 1.
        if (curIntensity < minIntensity)
        {
            curIntensity = minIntensity;
        }
        else if (curIntensity > maxIntensity)
        {
            curIntensity = maxIntensity;
        }

        torch.intensity = Random.Range(curIntensity + 0.5f, curIntensity - 0.5f);
        yield return new WaitForSeconds(0.1f);
        isFinished = true;
    }
}
