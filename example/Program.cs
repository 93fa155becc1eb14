/*
 * Starts a scene on the engine stand-in: the slot machine (default), reading its input from standard
 * input; a tween demo (simple, path, chain, flow); meshswap [iphone]; or publish.
 */
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static void Main( string[] args )
	{
		var scene = args.Length > 0 ? args[0] : "slots";
		if( scene == "slots" )
			PlaySlots();
		else if( scene == "meshswap" )
		{
			if( args.Length > 1 && args[1] == "iphone" )
				Engine.SetPlatform( RuntimePlatform.IPhonePlayer, 480, 320 );
			DemoScenes.Build( scene );
			Engine.Frame();
			var spawned = GameObject.Find( "HighPolyObject(Clone)" ) ?? GameObject.Find( "LowPolyObject(Clone)" );
			Console.WriteLine( "spawned " + spawned.name + " at " + spawned.transform.position );
		}
		else if( scene == "publish" )
		{
			var console = Environment.GetEnvironmentVariable( "PLAY_CONSOLE" );
			if( console != null )
			{
				GooglePlay.loginPage = console + "/ServiceLogin";
				GooglePlay.baseURl = console + "/apps/publish/";
			}
			GooglePlay.Publish( args[1], args[2], args[3] );
		}
		else
			RunDemo( DemoScenes.Build( scene ), 12 );
	}

	// Prints each cube's position, rotation and colour every half second of game time, so that the
	// half-second tweens of the chain and flow show too.
	static void RunDemo( Transform[] cubes, int seconds )
	{
		for( float time = 0; time <= seconds; time += 0.5f )
		{
			foreach( var cube in cubes )
				Console.WriteLine( time.ToString( "F1" ) + "s " + cube.name + " " + cube.position + " " + cube.eulerAngles + " " + cube.renderer.material.color );
			Engine.Run( 0.5f );
		}
	}

	// Each input line is applied on the next frame: press, about, c, wait S. Frames keep to real time.
	static void PlaySlots()
	{
		var scene = SlotScene.Build();
		var clock = Stopwatch.StartNew();
		Action<float> play = seconds =>
		{
			for( int n = Math.Max( 1, (int)Math.Round( seconds / Engine.frameStep ) ); n > 0; n-- )
			{
				Engine.Frame();
				Thread.Sleep( Math.Max( 0, (int)( Time.time * 1000 - clock.ElapsedMilliseconds ) ) );
			}
			Console.WriteLine( "coins: " + scene.coinsText.text + " | " + scene.coinsText2.text + "   about: " + scene.aboutLabel.text );
		};
		play( Engine.frameStep );
		for( string line; ( line = Console.ReadLine() ) != null; )
		{
			var words = line.Split( ' ', StringSplitOptions.RemoveEmptyEntries );
			if( words.Length == 0 )
				continue;
			if( words[0] == "press" )
				Engine.PressMouse( SlotScene.emptySpace );
			else if( words[0] == "about" )
				Engine.PressMouse( SlotScene.aboutButton );
			else if( words[0] == "c" )
				Engine.PressKey( KeyCode.C );
			play( words[0] == "wait" ? float.Parse( words[1], System.Globalization.CultureInfo.InvariantCulture ) : Engine.frameStep );
		}
		Engine.Quit();
	}
}
