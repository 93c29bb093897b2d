using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    [SerializeField]
    private float duration = 0.15f;
    [SerializeField]
    private float magnitude = 0.4f;

    private Vector3 originalPos;

    /// <summary>
    /// Takes the rest position once, so shakes that overlap all put the camera back there.
    /// </summary>
    void Start()
    {
        originalPos = transform.localPosition;
    }

    /// <summary>
    /// Offsets are applied around the local rest position, and the camera is put back there when
    /// the time runs out.
    /// </summary>
    public IEnumerator Shake()
    {
        float elapsedTime = 0.0f;

        while (elapsedTime < duration)
        {
            float x = Random.Range(-1f, 1f) * magnitude;
            float y = Random.Range(-1f, 1f) * magnitude; 
            transform.localPosition = new Vector3(x + originalPos.x, y + originalPos.y, originalPos.z);
            elapsedTime += Time.deltaTime;

            yield return null;
        }

        transform.localPosition = originalPos;
    }
}
