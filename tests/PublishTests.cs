using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class PublishTests
{
	[Fact]
	public void PublishWalksTheConsoleFromSignInToPublished()
	{
		Play.NewScene();
		var printed = new List<string>();
		int port = Play.StartServer( "playconsole/server.py", ( sender, e ) => { lock( printed ) printed.Add( e.Data ); } );
		Environment.SetEnvironmentVariable( "PLAY_CONSOLE", "http://127.0.0.1:" + port );
		Program.Main( new[] { "publish", "slots", "Rupee Slots", "A slot machine" } );
		Assert.Contains( "done publishing", Play.log.ToString() );
		// An upload line carries the byte length of the file under Application.dataPath/AppStore,
		// read when the expectation is built.
		string Uploaded( string step, string file ) => step + " uploaded: " + file + " " + new FileInfo( Application.dataPath + "/AppStore/" + file ).Length + " bytes";
		var expected = new[]
		{
			"signed in: publisher@mail.example",
			"{\"app\": \"\", \"step\": \"app\", \"title\": \"Rupee Slots\"}",
			Uploaded( "apk", "slots.apk" ),
			"{\"acknowledged\": true, \"app\": \"com.ValleRel.slots\", \"countries\": 139, \"doNotPromote\": true, \"guidelines\": true, \"korea\": false, \"step\": \"pricing\"}",
			Uploaded( "image", "icon.png" ),
			Uploaded( "image", "shot1.png" ),
			Uploaded( "image", "shot2.png" ),
			"{\"app\": \"com.ValleRel.slots\", \"category\": \"Cards\", \"description\": \"A slot machine\", \"rated\": true, \"rating\": \"Medium\", \"step\": \"listing\", \"title\": \"Rupee Slots\", \"type\": \"Games\"}",
			"{\"app\": \"com.ValleRel.slots\", \"step\": \"published\"}"
		};
		lock( printed )
		{
			// The three images upload at once, so they may arrive in any order.
			Assert.Equal( expected.Length, printed.Count );
			Assert.All( expected, line => Assert.Contains( line, printed ) );
			Assert.Equal( expected[^1], printed[^1] );
		}
	}
}
