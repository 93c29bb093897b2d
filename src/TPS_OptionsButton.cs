using UnityEngine;

/// <summary>
/// Allows player to open options menu
/// </summary>
public class TPS_OptionsButton : MonoBehaviour
{
    [SerializeField] GameObject options;
    [SerializeField] GameObject pauseMenu;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// opens options and hides the pause menu
    /// </summary>
    public void OpenOptions()
    {
        // Shows the options screen and hides the pause menu.
        options.SetActive(true);
        pauseMenu.SetActive(false);
    }
}
