using UnityEngine;

/// <summary>
/// This is an oscillatory motion script that plays a sinusoidal wave in order to imitate swinging.
/// </summary>
public class CG_Swing : MonoBehaviour
{
    [SerializeField]
    private float speed = 2;
    [SerializeField]
    private float maxRotation = 45;

    /// <summary>
    /// The angle swings between -maxRotation and +maxRotation; with speed 2 a full swing lasts
    /// about 3.14 seconds.
    /// </summary>
    void Update()
    {	
        transform.rotation = Quaternion.Euler(0, 0, maxRotation * Mathf.Sin(Time.time * speed));
    }
}
