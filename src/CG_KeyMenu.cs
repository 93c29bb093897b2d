/*
 * Key rebinding menu. Start labels each button under the Panel child with the binding it holds in
 * CG_GM.Gm. A button press calls SendText with its label and MapKey with the action name. MapKey
 * starts AssignKey, which raises waitingForKey. OnGUI then captures the next key event into newKey
 * and lowers the flag. AssignKey then stores the key in CG_GM.Gm, shows it on the label and saves
 * it to PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CG_KeyMenu : MonoBehaviour
{
    //INIT STUFF

    private Transform menu;
    private Event keyEvent;
    private Text buttonText;
    private KeyCode newKey;
    private bool waitingForKey;

    void Start()
    {
        // transform.Find looks only at direct children, so the panel must be an immediate child
        // named exactly Panel.
        menu = transform.Find("Panel");
        waitingForKey = false;

        // Visits the first eight children by index and picks the binding by child name. GetChild
        // throws if the panel has fewer than eight children, and children with other names keep
        // their text.
        for (int i = 0; i < 8; i++)
        {
            if (menu.GetChild(i).name == "UpB")
            {
                menu.GetChild(i).GetComponentInChildren<Text>().text = CG_GM.Gm.up.ToString();
            }

            else if (menu.GetChild(i).name == "DownB")
            {
                menu.GetChild(i).GetComponentInChildren<Text>().text = CG_GM.Gm.down.ToString();
            }
            else if (menu.GetChild(i).name == "LeftB")
            {
                menu.GetChild(i).GetComponentInChildren<Text>().text = CG_GM.Gm.left.ToString();
            }
            else if (menu.GetChild(i).name == "RightB")
            {
                menu.GetChild(i).GetComponentInChildren<Text>().text = CG_GM.Gm.right.ToString();
            }
            else if (menu.GetChild(i).name == "JumpB")
            {
                menu.GetChild(i).GetComponentInChildren<Text>().text = CG_GM.Gm.jump.ToString();
            }
            else if (menu.GetChild(i).name == "GrabB")
            {
                menu.GetChild(i).GetComponentInChildren<Text>().text = CG_GM.Gm.grab.ToString();
            }
            else if (menu.GetChild(i).name == "DashB")
            {
                menu.GetChild(i).GetComponentInChildren<Text>().text = CG_GM.Gm.dash.ToString();
            }
            else if (menu.GetChild(i).name == "CrouchB")
            {
                menu.GetChild(i).GetComponentInChildren<Text>().text = CG_GM.Gm.crouch.ToString();
            }
        }
    }

    void Update()
    {

    }

    //KEY STUFF

    private void OnGUI()
    {
        // Kept in a field so that WaitForKey can poll the last GUI event from inside the
        // coroutine.
        keyEvent = Event.current;

        // Takes a key only while an assignment is pending. Clearing waitingForKey here also lets
        // MapKey accept the next request.
        if(keyEvent.isKey && waitingForKey)
        {
            newKey = keyEvent.keyCode;
            waitingForKey = false;
        }
    }

    public void MapKey(string keyName)
    {
        // Ignores requests while a key is being awaited, so only one AssignKey runs at a time.
        if (!waitingForKey)
        {
            StartCoroutine(AssignKey(keyName));
        }
    }

    /// <summary>
    /// Must be called before the key is pressed, since AssignKey writes the result into whichever
    /// label was sent last.
    /// </summary>
    public void SendText(Text text)
    {
        buttonText = text;
    }

    IEnumerator WaitForKey()
    {
        // The yield is the loop body: it waits one frame at a time until the last GUI event seen
        // is a key event.
        while (!keyEvent.isKey)

        yield return null;
    }

    /// <summary>
    /// The keyName cases are lower case, while the PlayerPrefs keys are capitalised to match what
    /// CG_GM reads. A name that matches no case still consumes a key press but changes nothing.
    /// </summary>
    public IEnumerator AssignKey (string keyName)
    {
        waitingForKey = true;
        yield return WaitForKey();

        switch (keyName)
        {
            case "up":
                CG_GM.Gm.up = newKey;
                buttonText.text = CG_GM.Gm.up.ToString();
                PlayerPrefs.SetString("Up", CG_GM.Gm.up.ToString());
                break;

            case "down":
                CG_GM.Gm.down = newKey;
                buttonText.text = CG_GM.Gm.down.ToString();
                PlayerPrefs.SetString("Down", CG_GM.Gm.down.ToString());
                break;

            case "left":
                CG_GM.Gm.left = newKey;
                buttonText.text = CG_GM.Gm.left.ToString();
                PlayerPrefs.SetString("Left", CG_GM.Gm.left.ToString());
                break;

            case "right":
                CG_GM.Gm.right = newKey;
                buttonText.text = CG_GM.Gm.right.ToString();
                PlayerPrefs.SetString("Right", CG_GM.Gm.right.ToString());
                break;

            case "jump":
                CG_GM.Gm.jump = newKey;
                buttonText.text = CG_GM.Gm.jump.ToString();
                PlayerPrefs.SetString("Jump", CG_GM.Gm.jump.ToString());
                break;

            case "grab":
                CG_GM.Gm.grab = newKey;
                buttonText.text = CG_GM.Gm.grab.ToString();
                PlayerPrefs.SetString("Grab", CG_GM.Gm.grab.ToString());
                break;

            case "dash":
                CG_GM.Gm.dash = newKey;
                buttonText.text = CG_GM.Gm.dash.ToString();
                PlayerPrefs.SetString("Dash", CG_GM.Gm.dash.ToString());
                break;

            case "crouch":
                CG_GM.Gm.crouch = newKey;
                buttonText.text = CG_GM.Gm.crouch.ToString();
                PlayerPrefs.SetString("Crouch", CG_GM.Gm.crouch.ToString());
                break;
        }

        yield return null;
    }
}
