/*
 * Base of the tween kit's demo scenes: each demo keeps the tween it made here.
 */
using UnityEngine;


public class BaseDemoGUI : MonoBehaviour
{
	protected AbstractGoTween _tween;
}
