using UnityEngine;
/// <summary>
/// Destroys the game object after the Particle System is complete
/// </summary>
public class RBH_ParticleSystem : MonoBehaviour
{
    private ParticleSystem ps;

    void Start()
    {
        ps = GetComponent<ParticleSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        // Destroys the object once no particles are left alive.
        if (!ps.IsAlive())
        {
            Destroy(gameObject);
        }
    }
}
