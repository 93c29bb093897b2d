using UnityEngine;

public class TPS_RotatingRoom : MonoBehaviour
{
    [SerializeField] private float speed;
    [SerializeField] private bool ClockWise;
    // Start is called before the first frame update
    void Start()
    {
        if(ClockWise == true)
        {
            // A negative z rotation turns it clockwise.
            speed = speed * -1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(new Vector3(0f,0f,speed * Time.deltaTime));
    }
}
