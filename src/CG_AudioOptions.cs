using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CG_AudioOptions : MonoBehaviour
{
    [SerializeField]
    private GameObject sound;
    [SerializeField]
    private GameObject options;

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Opens the sound panel from the options panel by showing the sound object and hiding the
    /// options object, both assigned in the inspector.
    /// </summary>
    public void OpenSound()
    {
        sound.SetActive(true);
        options.SetActive(false);
    }
}
