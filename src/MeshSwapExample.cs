/*
 * On creation, spawns the low-poly prefab at this object's position when running on iPhone and the
 * high-poly one everywhere else, with no rotation.
 */
using UnityEngine;

/** This file is for the demo that demostrates how to choose and swap between hi poly and low poly prefabs */
/** Attach this file to any empty game object to utilize it.
/*attach low poly and high poly variants of whatever prefab object (ex. Game Speed prefabs) you want to swap then pop them into their respective slots.*/

public class MeshSwapExample : MonoBehaviour
{
	public GameObject highPolyObject;
	public GameObject lowPolyObject;

	/// <summary>
	/// awake is called on the creation of this object right before the app begins
	/// </summary>
	void Awake()
	{
		// The choice is made once in Awake; the spawned object is not parented or kept, and this
		// object itself is left as it is.
		if( Platforms.platform == Platform.iPhone )
			Instantiate( lowPolyObject, transform.position, Quaternion.identity );
		else
			Instantiate( highPolyObject, transform.position, Quaternion.identity );
	}
	
}
