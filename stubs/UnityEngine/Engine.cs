/*
 * Stand-in for the Unity player's frame loop, and the host's handle on it (not Unity API): run
 * frames, feed input, set the platform and screen, quit, and clear the scene for a new launch.
 * Each frame, in Unity's order: Awake and OnEnable of components added since the last frame (so the
 * host sets their fields first, as a scene file would), then their Start, every Update, the
 * coroutines, every LateUpdate, then the destroys that are due. Time advances by a fixed step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float frameStep = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static int frameCount;
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static void Frame()
		{
			frameCount++;
			Time.deltaTime = frameStep;
			Time.time = (float)( frameCount * (double)frameStep );
			var all = behaviours.ToArray();
			var added = Array.FindAll( all, b => !b.awoken && b.gameObject.activeInHierarchy );
			foreach( var b in added )
			{
				b.awoken = true;
				Call( b, "Awake" );
				Call( b, "OnEnable" );
			}
			foreach( var b in added )
			{
				b.started = true;
				if( Call( b, "Start" ) is IEnumerator routine )
					b.StartCoroutine( routine );
			}
			Each( all, b => Call( b, "Update" ) );
			Each( all, b => b.ResumeCoroutines() );
			Each( all, b => Call( b, "LateUpdate" ) );
			foreach( var pair in destroys.ToArray() )
			{
				if( pair.Value <= Time.time + 0.0001f )
				{
					destroys.Remove( pair );
					DestroyNow( pair.Key );
				}
			}
			Input.mouseDown = false;
			Input.keyDown = KeyCode.None;
		}

		public static void Run( float seconds )
		{
			for( int n = (int)Math.Round( seconds / frameStep ); n > 0; n-- )
				Frame();
		}

		// The press counts for the next frame.
		public static void PressMouse( Vector3 screenPoint )
		{
			Input.mouseDown = true;
			Input.mousePosition = screenPoint;
		}

		public static void PressKey( KeyCode key )
		{
			Input.keyDown = key;
		}

		public static void SetPlatform( RuntimePlatform platform, int width, int height )
		{
			Application.platform = platform;
			Screen.width = width;
			Screen.height = height;
		}

		// Quitting disables every enabled script.
		public static void Quit()
		{
			Each( behaviours.ToArray(), b => Call( b, "OnDisable" ) );
		}

		// Destroys every object of the scene, so the next one starts as a new launch would.
		public static void Clear()
		{
			foreach( var o in objects.ToArray() )
				DestroyNow( o );
			destroys.Clear();
			frameCount = 0;
			Time.time = 0;
		}

		static void Each( MonoBehaviour[] all, Action<MonoBehaviour> call )
		{
			foreach( var b in all )
			{
				if( b.started && !b.destroyed && b.gameObject.activeInHierarchy )
					call( b );
			}
		}

		static object Call( MonoBehaviour b, string name )
		{
			var key = b.GetType().FullName + "." + name;
			if( !methods.TryGetValue( key, out var method ) )
				methods[key] = method = b.GetType().GetMethod( name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null );
			try
			{
				return method?.Invoke( b, null );
			}
			catch( TargetInvocationException e )
			{
				LogException( e.InnerException );
				return null;
			}
		}

		// Written as Unity logs an exception that a script throws.
		internal static void LogException( Exception e )
		{
			Console.WriteLine( e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace );
		}

		static void DestroyNow( Object obj )
		{
			if( obj is GameObject go )
			{
				foreach( Transform child in go.transform )
					DestroyNow( child.gameObject );
				foreach( var component in go.components.ToArray() )
					DestroyNow( component );
				go.transform.parent = null;
				objects.Remove( go );
			}
			else if( obj is Component component )
			{
				component.gameObject.components.Remove( component );
				if( component is MonoBehaviour b )
					behaviours.Remove( b );
			}
			obj.destroyed = true;
		}
	}
}
