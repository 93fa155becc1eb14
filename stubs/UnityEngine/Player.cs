/*
 * Stand-in for Unity's player services: Time, Input, Debug, PlayerPrefs (kept in a file so the next
 * launch sees them), Resources (files under Application.dataPath/Resources), Application, Screen and
 * Random.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public enum KeyCode
	{
		None = 0,
		C = 99
	}

	public static class Input
	{
		internal static bool mouseDown;
		internal static KeyCode keyDown;
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown( int button )
		{
			// Only button 0 can read as pressed in this stub; Unity also reports the right and
			// middle buttons.
			return button == 0 && mouseDown;
		}

		public static bool GetKeyDown( KeyCode key )
		{
			return key == keyDown;
		}
	}

	public static class Debug
	{
		public static void Log( object message )
		{
			Console.WriteLine( message );
		}

		public static void LogWarning( object message )
		{
			// Writes the warning to the console like Log, unmarked, where Unity logs it at warning
			// level.
			Console.WriteLine( message );
		}
	}

	public static class PlayerPrefs
	{
		static string file { get { return Path.Combine( Application.dataPath, "PlayerPrefs.txt" ); } }

		static Dictionary<string, string> Read()
		{
			return File.Exists( file ) ? File.ReadAllLines( file ).Select( l => l.Split( '=' ) ).ToDictionary( p => p[0], p => p[1] ) : new Dictionary<string, string>();
		}

		public static int GetInt( string key, int defaultValue = 0 )
		{
			return Read().TryGetValue( key, out var value ) ? int.Parse( value ) : defaultValue;
		}

		public static void SetInt( string key, int value )
		{
			var prefs = Read();
			prefs[key] = value.ToString();
			File.WriteAllLines( file, prefs.Select( p => p.Key + "=" + p.Value ) );
		}
	}

	// Assets are loaded once and kept, so every load of a name gives the same object, as in Unity.
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object[] LoadAll( string path )
		{
			var folder = Path.Combine( Application.dataPath, "Resources", path );
			return Directory.GetFiles( folder ).OrderBy( f => f, StringComparer.Ordinal ).Select( LoadFile ).ToArray();
		}

		public static Object Load( string path )
		{
			var folder = Path.Combine( Application.dataPath, "Resources", Path.GetDirectoryName( path ) );
			var file = Directory.GetFiles( folder, Path.GetFileName( path ) + ".*" ).FirstOrDefault();
			return file == null ? null : LoadFile( file );
		}

		static Object LoadFile( string file )
		{
			if( !loaded.TryGetValue( file, out var asset ) )
			{
				var name = Path.GetFileNameWithoutExtension( file );
				if( file.EndsWith( ".png" ) || file.EndsWith( ".jpg" ) )
					asset = new Texture { name = name };
				else
					asset = new TextAsset( File.ReadAllText( file ) ) { name = name };
				loaded[file] = asset;
			}
			return asset;
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		OSXWebPlayer = 3,
		WindowsWebPlayer = 5,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		NaCl = 12,
		LinuxPlayer = 13,
		FlashPlayer = 15
	}

	public static class Application
	{
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd( '/' ); } }
		public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.LinuxPlayer;
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 960;
		public static int height { get; internal set; } = 640;
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static void InitState( int seed )
		{
			random = new System.Random( seed );
		}

		public static float value { get { return (float)random.NextDouble(); } }

		public static int Range( int min, int max )
		{
			return random.Next( min, max );
		}

		public static float Range( float min, float max )
		{
			// Never returns max itself, unlike Unity's float Range, which includes both ends.
			return min + (float)random.NextDouble() * ( max - min );
		}
	}
}
