/*
 * Writes each group's queue value into the renderQueue of its listed materials once, then removes
 * the component.
 */
using UnityEngine;

/** attach this file to any gameObject to use it. It can be deleted once it has been used once */
/** fill out the variables in the inspector :) */

public class RenderQueueSorter : MonoBehaviour
{
	public QueueGroup[] queueGroups;

	[System.Serializable]
	public class QueueGroup
	{
		public int queue;
		public Material[] materials;
	}

	/// <summary>
	/// Shared by all instances; when true, Awake only removes the component without touching any
	/// material.
	/// </summary>
	private static bool queuesSet = false;

	void Awake()
	{
		if( queuesSet )
		{
			Destroy( this );
			return;
		}

		for( int i = 0; i < queueGroups.Length; i++ )
		{
			QueueGroup group = queueGroups[i];
			for( int j = 0; j < group.materials.Length; j++ )
			{
				// Empty slots left in the inspector are skipped.
				if( group.materials[j] != null ) group.materials[j].renderQueue = group.queue;
			}
		}

		queuesSet = true;
		Destroy( this );
	}
}
