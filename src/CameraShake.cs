using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    [SerializeField]
    private float duration = 0.15f;
    [SerializeField]
    private float magnitude = 0.4f;

    /// <summary>
    /// Offsets are applied around the local position captured at start, and the camera is put
    /// back there when the time runs out.
    /// </summary>
    public IEnumerator Shake()
    {
        Vector3 origionalPos = transform.localPosition;
        float elapsedTime = 0.0f;

        while (elapsedTime < duration)
        {
            float x = Random.Range(-1f, 1f) * magnitude;
            float y = Random.Range(-1f, 1f) * magnitude; 
            transform.localPosition = new Vector3(x + origionalPos.x, y + origionalPos.y, origionalPos.z);
            elapsedTime += Time.deltaTime;

            yield return null;
        }

        transform.localPosition = origionalPos;
    }
}
