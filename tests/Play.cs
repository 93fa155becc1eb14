using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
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

	// Starts a stand-in server of stubs/ on a free port of 127.0.0.1 for the rest of the run; what it
	// prints goes to printed.
	public static int StartServer( string script, DataReceivedEventHandler printed = null )
	{
		var listener = new TcpListener( IPAddress.Loopback, 0 );
		listener.Start();
		int port = ( (IPEndPoint)listener.LocalEndpoint ).Port;
		listener.Stop();
		var root = Path.GetFullPath( Path.Combine( AppContext.BaseDirectory, "../../../.." ) );
		var server = Process.Start( new ProcessStartInfo( "python3", root + "/stubs/" + script + " " + port ) { RedirectStandardError = true, RedirectStandardOutput = true } );
		server.OutputDataReceived += printed ?? ( ( sender, e ) => { } );
		server.BeginOutputReadLine();
		server.BeginErrorReadLine();
		AppDomain.CurrentDomain.ProcessExit += ( sender, e ) => server.Kill();
		for( var wait = Stopwatch.StartNew(); wait.Elapsed.TotalSeconds < 10; Thread.Sleep( 50 ) )
		{
			try
			{
				new TcpClient( "127.0.0.1", port ).Dispose();
				break;
			}
			catch( SocketException )
			{
			}
		}
		return port;
	}
}
