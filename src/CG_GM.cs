/*
 * Holds the one instance that survives scene loads and stores the eight key bindings. Awake keeps
 * the first instance, destroys later copies, and loads each binding from PlayerPrefs by name.
 * CG_KeyMenu writes new bindings back under the same PlayerPrefs keys, and CG_Player reads them
 * through Gm every frame.
 */
using UnityEngine;

public class CG_GM : MonoBehaviour
{
    //INIT STUFF
    private static CG_GM gm;

    public static CG_GM Gm
    {
        get { return gm; }
        set { gm = value; }
    }
  
    //KEYS CAN BE CHANGED IN OPTIONS

    public KeyCode up { get; set; }
    public KeyCode down { get; set; }
    public KeyCode left { get; set; }
    public KeyCode right { get; set; }
    public KeyCode jump { get; set; }
    public KeyCode grab { get; set; }
    public KeyCode dash { get; set; }
    public KeyCode crouch { get; set; }

    private void Awake()
    {
        if (Gm == null)
        {
            DontDestroyOnLoad(gameObject);
            Gm = this;
        }
        else if (Gm != this)
        {
            // Destroy takes effect at the end of the frame, so a duplicate still parses the
            // bindings into its own properties. Only the kept instance is reachable through Gm.
            Destroy(gameObject);
        }
        // Each stored string is a KeyCode name. Enum.Parse throws on a string that names no
        // KeyCode, and the second argument is used when nothing was saved under that key.
        up = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("Up", "W"));
        down = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("Down", "S"));
        left = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("Left", "A"));
        right = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("Right", "D"));
        jump = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("Jump", "J"));
        grab = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("Grab", "K"));
        dash = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("Dash", "L"));
        crouch = (KeyCode)System.Enum.Parse(typeof(KeyCode), PlayerPrefs.GetString("Crouch", "Semicolon"));
    }

    void Start()
    {

    }

    void Update()
    {
      
    }
}
