using UnityEngine;

/// <summary>
/// allows player to return back to the pause menu
/// </summary>
public class TPS_OptionsBack : MonoBehaviour
{
    [SerializeField] private GameObject options;
    [SerializeField] private GameObject pauseMenu;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// hides options and shows the pause menu
    /// </summary>
    public void Return()
    {
        // Hides the options screen before showing the pause menu.
        options.SetActive(false);
        pauseMenu.SetActive(true);
    }
}
