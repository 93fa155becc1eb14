using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TweenDemoTests
{
	static Transform[] Demo( string name )
	{
		Play.NewScene();
		return DemoScenes.Build( name );
	}

	// The game times at which each cube first leaves its start, and the most cubes away at once.
	static (float[] starts, int together) Watch( Transform[] cubes, float seconds )
	{
		var home = cubes.Select( c => c.position ).ToArray();
		var starts = new float[cubes.Length];
		int together = 0;
		for( int frame = (int)Math.Round( seconds / Engine.frameStep ); frame > 0; frame-- )
		{
			Engine.Frame();
			var away = Enumerable.Range( 0, cubes.Length ).Where( i => Vector3.Distance( cubes[i].position, home[i] ) > 0.001f ).ToArray();
			foreach( var i in away.Where( i => starts[i] == 0 ) )
				starts[i] = Time.time;
			together = Math.Max( together, away.Length );
		}
		return (starts, together);
	}

	[Fact]
	public void SimpleGoesToItsEndGreenAndBackForever()
	{
		var cube = Demo( "simple" )[0];
		// The 0.02 past each four-second leg leaves slack for frame steps; the cube then
		// alternates between (9, 4, 0) in green and the origin in white.
		Engine.Run( 4.02f );
		Assert.True( Vector3.Distance( new Vector3( 9, 4, 0 ), cube.position ) < 0.001f );
		Assert.Equal( Color.green.ToString(), cube.renderer.material.color.ToString() );
		Engine.Run( 4 );
		Assert.True( cube.position.magnitude < 0.001f );
		Assert.Equal( Color.white.ToString(), cube.renderer.material.color.ToString() );
		Engine.Run( 4 );
		Assert.True( Vector3.Distance( new Vector3( 9, 4, 0 ), cube.position ) < 0.001f );
	}

	[Fact]
	public void PathPassesTheNodesInOrderFacingTheTarget()
	{
		var cube = Demo( "path" )[0];
		var target = GameObject.Find( "LookTarget" ).transform;
		Vector3[] nodes = { new Vector3( 2, 3, 0 ), new Vector3( 5, 3, 2 ), new Vector3( 7, 0, 2 ), new Vector3( 9, 1, 0 ) };
		int reached = 0;
		for( int frame = 0; frame < 4.02f / Engine.frameStep; frame++ )
		{
			Engine.Frame();
			// 0.15 of slack, as a frame may step past a node's exact point.
			if( reached < nodes.Length && Vector3.Distance( cube.position, nodes[reached] ) < 0.15f )
				reached++;
			var toTarget = target.position - cube.position;
			// From the third frame on, the yaw must equal atan2(x, z) toward the target, the same
			// formula as Transform.LookAt in the stub.
			if( frame > 1 )
				Assert.Equal( Math.Atan2( toTarget.x, toTarget.z ) * 180 / Math.PI, cube.eulerAngles.y, 3 );
		}
		Assert.Equal( nodes.Length, reached );
		Engine.Run( 4 );
		Assert.True( cube.position.magnitude < 0.001f );
		cube = Demo( "path" )[0];
		GameObject.Find( "PathTweenGUI" ).GetComponent<PathTweenGUI>().optionalLookTarget = null;
		Engine.Run( 2 );
		Assert.Equal( Vector3.zero, cube.eulerAngles );
	}

	[Fact]
	public void ChainMovesTheCubesOneAfterAnotherTwice()
	{
		var cubes = Demo( "chain" );
		var (starts, together) = Watch( cubes, 2.9f );
		Assert.Equal( 1, together );
		// Starts over 0.9 s apart with only one cube away at once: each waits for the one before.
		Assert.True( starts[0] < starts[1] - 0.9f && starts[1] < starts[2] - 0.9f );
		Assert.Equal( "", Play.log.ToString() );
		Engine.Run( 0.62f );
		Assert.Equal( "(2.0, 8.0, 0.0)", cubes[0].position.ToString() );
		Assert.Equal( 360, cubes[0].eulerAngles.y, 1 );
		Assert.Equal( Color.magenta.ToString(), cubes[0].renderer.material.color.ToString() );
		Engine.Run( 3 );
		// The message is logged only after the second round ends, and three more seconds add no
		// third round.
		Assert.Equal( "chain complete\n", Play.log.ToString() );
		Engine.Run( 3 );
		Assert.Equal( "chain complete\n", Play.log.ToString() );
	}

	[Fact]
	public void FlowStartsTheCubesAQuarterSecondApartTwice()
	{
		var cubes = Demo( "flow" );
		var (starts, together) = Watch( cubes, 1.4f );
		Assert.Equal( 3, together );
		Assert.InRange( starts[1] - starts[0], 0.23f, 0.27f );
		Assert.InRange( starts[2] - starts[1], 0.23f, 0.27f );
		Assert.Equal( "", Play.log.ToString() );
		Engine.Run( 1.7f );
		Assert.Equal( "flow complete\n", Play.log.ToString() );
		Engine.Run( 3 );
		Assert.Equal( "flow complete\n", Play.log.ToString() );
	}

	[Fact]
	public void TweenKitEndsEasesLoopsAndCompletes()
	{
		Play.NewScene();
		var absolute = SlotScene.Object( "Absolute", new Vector3( 1, 1, 0 ) ).transform;
		var relative = SlotScene.Object( "Relative", new Vector3( 1, 1, 0 ) ).transform;
		var scaled = SlotScene.Object( "Scaled", Vector3.zero ).transform;
		Go.to( absolute, 1, new TweenConfig().position( new Vector3( 2, 0, 0 ) ).setEaseType( EaseType.QuadIn ) );
		Go.to( relative, 1, new TweenConfig().position( new Vector3( 2, 0, 0 ), true ).setIterations( 3, LoopType.PingPong ) );
		int completed = 0;
		var chain = new TweenChain().setIterations( 2 );
		chain.append( new Tween( scaled, 0.5f, new TweenConfig().scale( 2 ) ) );
		chain.setOnCompleteHandler( c => completed++ );
		Engine.Run( 0.5f );
		// QuadIn at half time covers 0.5² = 0.25 of the move: 1 + 0.25 × (2 − 1) = 1.25; the
		// relative tween is halfway along its +2, at 1 + 1 = 2.
		Assert.Equal( 1.25f, absolute.position.x, 2 );
		Assert.Equal( 2, relative.position.x, 2 );
		Engine.Run( 0.4f );
		Assert.Equal( 0, completed );
		Engine.Run( 0.12f );
		Assert.Equal( "(2.0, 0.0, 0.0)", absolute.position.ToString() );
		Assert.Equal( "(3.0, 1.0, 0.0)", relative.position.ToString() );
		// The chain's two 0.5 s iterations end at 1 s, so its handler has run once by 1.02 s and
		// not by 0.9 s.
		Assert.Equal( 1, completed );
		Assert.Equal( Vector3.one * 2, scaled.localScale );
		Engine.Run( 0.96f );
		// Ping-pong: at 1.98 s the second iteration has brought the relative cube back to x = 1,
		// and the third ends at 3 again.
		Assert.Equal( "(1.0, 1.0, 0.0)", relative.position.ToString() );
		Engine.Run( 2 );
		Assert.Equal( "(3.0, 1.0, 0.0)", relative.position.ToString() );
		Assert.Equal( "(2.0, 0.0, 0.0)", absolute.position.ToString() );
		Assert.Equal( 1, completed );
	}
}
