/*
 * Builds a flow that starts each cube's tween a quarter second after the previous one, so they
 * overlap instead of waiting, runs the whole flow twice and logs when done.
 */
using UnityEngine;


public class TweenFlowGUI : BaseDemoGUI
{
	public Transform[] cubes;

	
	private void Start()
	{
		// create the base config
		var baseConfig = new TweenConfig()
			.setEaseType( EaseType.QuadIn )
			.materialColor( Color.magenta, MaterialColorType.Color )
			.eulerAngles( new Vector3( 0, 360, 0 ) )
			.position( new Vector3( 2,8,0 ), true )
			.setIterations( 2, LoopType.PingPong );
		

		// create a flow and add a complete handler that will be called when the entire flow completes
		var flow = new TweenFlow()
			.setIterations( 2 );
		flow.setOnCompleteHandler( c => Debug.Log( "flow complete" ) );
		
		
		// create a tween for each cube using our baseConfig. Each one starts .25 seconds after the previous one
		var insertTime = 0f;
		// With three cubes the start times are 0, 0.25 and 0.5 seconds; each tween lasts longer
		// than the gap, so neighbours overlap.
		foreach( var cube in cubes )
		{
			var goTween = new Tween( cube, .5f, baseConfig );
			// Insert takes an absolute start time within the flow, unlike a chain's append.
			flow.insert( insertTime, goTween );
			insertTime += .25f;
		}

		
		// apply the flow to our _tween property, shown on the base class on screen
		_tween = flow;
	}
	
}
