/*
 * Back button for the sound panel: Return hides the sound object and shows the options object,
 * both set in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CG_AudioBack : MonoBehaviour
{
    [SerializeField]
    private GameObject options;
    [SerializeField]
    private GameObject sound;

    void Start()
    {

    }

    void Update()
    {

    }

    public void Return()
    {
        sound.SetActive(false);
        options.SetActive(true);
    }
}
