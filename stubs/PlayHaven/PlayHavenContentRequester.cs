/*
 * Stand-in for the PlayHaven ad service's content requester: a request is logged and no ad is shown.
 */
using UnityEngine;

public class PlayHavenContentRequester : MonoBehaviour
{
	public string placement;

	public void Request()
	{
		Debug.Log( "PlayHaven: content request for placement \"" + placement + "\"" );
	}
}
