/*
 * Holds a text mesh and renderers for other code to set; it has no behaviour of its own.
 */
using UnityEngine;

public class Notification : MonoBehaviour {

    public TextMesh textM;
    public Renderer[] renderers;

	
}
