/*
 * Switches from the options panel to the controls panel: OpenControls shows the controls object
 * and hides the options object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CG_ControlOptions : MonoBehaviour
{
    [SerializeField]
    private GameObject controls;
    [SerializeField]
    private GameObject options;

    void Start()
    {

    }

    void Update()
    {

    }

    public void OpenControls()
    {
        controls.SetActive(true);
        options.SetActive(false);
    }
}
