using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

// Runs the scenes on the engine stand-in and keeps what they log.
public static class Play
{
	public static StringWriter log;

	// A new scene on a fresh install: no saved preferences, the random numbers seeded.
	public static void NewScene( int seed = 1 )
	{
		Engine.Clear();
		File.Delete( Path.Combine( Application.dataPath, "PlayerPrefs.txt" ) );
		UnityEngine.Random.InitState( seed );
		Console.SetOut( log = new StringWriter() );
	}

	public static void Press( Vector3 screenPoint )
	{
		Engine.PressMouse( screenPoint );
		Engine.Frame();
	}
}
