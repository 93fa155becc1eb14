/*
 * Tweens the cube along the spline named demoRoute over four seconds, facing the optional look
 * target, back and forth without end.
 */
using UnityEngine;


public class PathTweenGUI : BaseDemoGUI
{
	public Transform cube;
    public Transform optionalLookTarget;
	
	
	private void Start()
	{
		var goSpline = new GoSpline( "demoRoute" );
		
		_tween = Go.to( cube, 4, new TweenConfig().positionPath( goSpline, true, LookAtType.TargetTransform, optionalLookTarget ).setIterations( -1, LoopType.PingPong ) );
	}
	
}
