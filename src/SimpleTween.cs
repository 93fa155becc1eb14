/*
 * Moves the cube to (9, 4, 0) while turning its material green over four seconds, then reverses,
 * repeating without end.
 */
using UnityEngine;


public class SimpleTween : BaseDemoGUI
{
	public Transform cube;
	
	
	private void Start()
	{
		_tween = Go.to( cube, 4, new TweenConfig().position( new Vector3( 9, 4, 0 ) ).materialColor( Color.green, MaterialColorType.Color ).setIterations( -1, LoopType.PingPong ) );
	}
	
}
