using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;
using UnityEngine;
using Xunit;

public class SpeechTests
{
	// The speech stand-in serves the whole run, as the README's run does: http_proxy points every
	// WWW at it.
	[ModuleInitializer]
	internal static void StartSpeechServer()
	{
		int port = Play.StartServer( "tts/server.py" );
		Environment.SetEnvironmentVariable( "http_proxy", "http://127.0.0.1:" + port );
		Environment.SetEnvironmentVariable( "no_proxy", "127.0.0.1,localhost" );
	}

	// Runs frames until the condition holds, giving the speech server real time to answer.
	static void FramesUntil( Func<bool> condition )
	{
		// After 30 seconds the loop gives up and the assertions that follow fail instead of
		// hanging the run.
		for( var wait = Stopwatch.StartNew(); !condition() && wait.Elapsed.TotalSeconds < 30; Thread.Sleep( 5 ) )
			Engine.Frame();
	}

	static SpeechManager Welcome( string machineName )
	{
		Play.NewScene();
		var speech = SlotScene.Build().speech;
		speech.dynamicTextMesh.text = machineName;
		FramesUntil( () => speech.srcIntro.clip != null );
		Assert.True( speech.srcIntro.isPlaying );
		FramesUntil( () => speech.src.clip != null );
		return speech;
	}

	[Fact]
	public void TheWelcomeIsSpokenAndTheNameAfterTheWinMusic()
	{
		var speech = Welcome( "Lucky Rupee.xml" );
		var length = speech.srcIntro.clip.length;
		Assert.Contains( "DYNAMIC NAME: Lucky%20Rupee\n", Play.log.ToString() );
		Assert.Contains( "Voice length is: " + length + "\n", Play.log.ToString() );
		Engine.PressKey( KeyCode.C );
		Engine.Frame();
		Assert.True( speech.musicSrc.isPlaying );
		Engine.Run( 3.7f );
		Assert.False( speech.src.isPlaying );
		Engine.Run( 0.2f );
		Assert.True( speech.src.isPlaying );
		Assert.True( Welcome( "Lucky Rupee of the Golden Elephant.xml" ).srcIntro.clip.length > length + 0.5f );
	}
}
