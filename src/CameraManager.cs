/*
 * On the first mouse or tap press, tweens the camera over one second to the close position; later
 * presses are ignored.
 */
using UnityEngine;

public class CameraManager : MonoBehaviour 
{
    public Transform camPosFar;
    public Transform camPosClose;

    bool hasZoomedIn = false;


	void Update () 
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (!hasZoomedIn)
                PrepGame();
        }
	}


    /// <summary>
    /// Moves the camera to the close position
    /// </summary>
    void PrepGame()
    {
        // False means an absolute target, and the flag is set right away so a press during the
        // tween does not start another.
        Go.to(transform, 1.0f, new TweenConfig().position(camPosClose.position, false));
        hasZoomedIn = true;
    }
}
