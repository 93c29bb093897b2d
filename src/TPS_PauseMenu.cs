using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// controls pause menu feautes such as: pause/play button, changing volume, opening options menu
/// </summary>
public class TPS_PauseMenu : MonoBehaviour
{
    [SerializeField] private GameObject PauseMenu;
    [SerializeField] private GameObject WinScreen;
    [SerializeField] private GameObject OptionsScreen;
    [SerializeField] private GameObject ControlsScreen;
    [SerializeField] private GameObject AudioScreen;
    [SerializeField] private Text time;
    [SerializeField] private Text deaths;
    private AudioSource sampleSFX;

    [SerializeField] private GameObject Timer;

    private float savedTimeScale;
    private bool paused = false;
    public bool won = false;

    public AudioMixer audioMixer;
    // Start is called before the first frame update
    void Start()
    {
        sampleSFX = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame after a win and keeps the time scale at 0.
        if(won == true)
        {
            WinScreen.SetActive(true);
            Time.timeScale = 0;
            time.text = "Your final time was " + Timer.GetComponent<TPS_Timer>().displayTime;
            deaths.text = "You died " + Timer.GetComponent<TPS_Timer>().deaths + " times";

        }
        if(Input.GetKeyDown(KeyCode.P) || Input.GetKeyDown(KeyCode.Escape))
        {
            // Pause keys do nothing while a sub-screen is open, so the menus cannot get out of
            // step.
            if(OptionsScreen.activeSelf == false && ControlsScreen.activeSelf == false && AudioScreen.activeSelf == false)
            {
                if(paused == false)
                {
                    paused = true;
                    // Saves the current time scale, so unpausing brings back the value from before
                    // the pause.
                    savedTimeScale = Time.timeScale;
                    PauseMenu.SetActive(true);
                    Time.timeScale = 0;
                }
                else if(paused == true)
                {
                    Play();
                }
            }
        }
    }

    /// <summary>
    /// unpauses and hides pause menu. Switches between paused and playing
    /// </summary>
    public void Play()
    {
        paused = false;
        // Brings back the saved scale. If it was never saved, it is 0 and the game stays frozen.
        Time.timeScale = savedTimeScale;
        PauseMenu.SetActive(false);
    }

    /// <summary>
    /// changes master volume
    /// </summary>
    public void AdjustMasterVolume (float masterVolume)
    {
        // The name must match a parameter exposed on the mixer.
        audioMixer.SetFloat("MasterVolume", masterVolume);
    }

    /// <summary>
    /// changes music volume
    /// </summary>
    public void AdjustMusicVolume (float musicVolume)
    {
        audioMixer.SetFloat("MusicVolume", musicVolume);
    }

    /// <summary>
    /// changes sfx volume
    /// </summary>
    public void AdjustSFXVolume (float SFXVolume)
    {
        audioMixer.SetFloat("SFXVolume", SFXVolume);
        // Plays a sample sound so the player hears the new SFX volume, without restarting it on
        // every slider step.
        if(!(sampleSFX.isPlaying))
        {
            sampleSFX.Play();
        }
    }

    /// <summary>
    /// changes screen to options pages and hides pause menu
    /// </summary>
    public void ActivateOptions()
    {
        OptionsScreen.SetActive(true);
        PauseMenu.SetActive(false);
    }

    /// <summary>
    /// returns to pause menu screen
    /// </summary>
    public void BackToOptions()
    {
        // Shows the pause menu and hides the options screen.
        PauseMenu.SetActive(true);
        OptionsScreen.SetActive(false);
    }
}
