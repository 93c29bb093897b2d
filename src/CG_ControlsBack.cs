/*
 * Returns from the controls panel: Return shows the options object again and hides the controls
 * object, the reverse of CG_ControlOptions.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CG_ControlsBack : MonoBehaviour
{
    [SerializeField]
    private GameObject options;
    [SerializeField]
    private GameObject controls;

    void Start()
    {
    }

    void Update()
    {

    }

    public void Return()
    {
        options.SetActive(true);
        controls.SetActive(false);
    }
}
