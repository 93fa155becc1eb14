/*
 * Handles each press by casting a ray from the GUI camera: hitting the collider named AboutButton
 * toggles the about panel and the button label, while hitting nothing spins the slot machine
 * unless the panel is open.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour 
{
    public GameObject aboutPane;
    public Camera guiCam;
    public TextMesh aboutButtonText;

    bool isAboutOpen = false;

	/// <summary>
    /// Awake is called on the creation of this object right before the app begins
    /// </summary>
    void Awake()
    {
        // The panel starts hidden to match isAboutOpen starting false, so the first press on the
        // button opens it.
        aboutPane.SetActive(false);
    }


    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Ray cursorRay = guiCam.ScreenPointToRay(Input.mousePosition);
            RaycastHit cursorHit;

            // A hit on any other collider does nothing.
            if (Physics.Raycast(cursorRay, out cursorHit))
            {
                if (cursorHit.collider.name == "AboutButton")
                {
                    if (isAboutOpen)
                        CloseAbout();
                    else
                        OpenAbout();
                }
            }
            else
            {
                // Only presses that hit no collider at all reach the machine, and only while the
                // panel is closed.
                if(!isAboutOpen)
                SlotMachineProgram.singleton.Click();
            }
        }
    }


    void OpenAbout()
    {
        aboutPane.SetActive(true);
        // Only x is set to a fixed value, keeping the panel's current y and z.
        aboutPane.transform.position = new Vector3(-9.971435f, aboutPane.transform.position.y, aboutPane.transform.position.z);
        isAboutOpen = true;
        aboutButtonText.text = "Close";
    }


    void CloseAbout()
    {
        aboutPane.SetActive(false);
        isAboutOpen = false;
        aboutButtonText.text = "About";
    }

}
