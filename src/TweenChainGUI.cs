/*
 * Builds a chain that tweens each cube in turn with one shared config, so the cubes animate one
 * after another, runs the whole chain twice and logs when it finishes.
 */
using UnityEngine;


public class TweenChainGUI : BaseDemoGUI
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
		

		// create a chain and add a complete handler that will be called when the entire chain completes
		var chain = new TweenChain()
			.setIterations( 2 );
		chain.setOnCompleteHandler( c => Debug.Log( "chain complete" ) );
		
		
		// create a tween for each cube, using our baseConfig, and append it to the chain
		foreach( var cube in cubes )
		{
			// The true flag makes the position relative to each cube's start, and the ping-pong
			// pair of iterations brings it back there.
			var goTween = new Tween( cube, .5f, baseConfig );
			// Append starts each tween after the previous one ends, so cubes run in array order;
			// an empty array leaves an empty chain.
			chain.append( goTween );
		}

		
		// apply the chain to our _tween property, shown on the base class on screen
		_tween = chain;
	}
	
}
