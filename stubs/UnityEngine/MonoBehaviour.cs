/*
 * Stand-in for Unity's MonoBehaviour and coroutines: a coroutine runs up to its first yield when it
 * is started, then resumes once a frame after the Updates when what it yielded is done (null, a
 * WaitForSeconds or a WWW).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Component
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine( IEnumerator routine )
		{
			return StartCoroutine( routine, null );
		}

		public Coroutine StartCoroutine( string methodName )
		{
			var method = GetType().GetMethod( methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
			return StartCoroutine( (IEnumerator)method.Invoke( this, null ), methodName );
		}

		Coroutine StartCoroutine( IEnumerator routine, string methodName )
		{
			var coroutine = new Coroutine { routine = routine, name = methodName };
			coroutines.Add( coroutine );
			coroutine.Step( this );
			return coroutine;
		}

		// Stops only the coroutines started by that method name, as in Unity.
		public void StopCoroutine( string methodName )
		{
			foreach( var coroutine in coroutines.ToArray() )
			{
				if( coroutine.name == methodName )
					coroutine.Stop( this );
			}
		}

		internal void ResumeCoroutines()
		{
			foreach( var coroutine in coroutines.ToArray() )
			{
				if( !coroutine.stopped && coroutine.Ready() )
					coroutine.Step( this );
			}
		}
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal string name;
		internal bool stopped;
		object waitingFor;
		float resumeTime;
		int lastFrame;

		internal void Step( MonoBehaviour owner )
		{
			lastFrame = Engine.frameCount;
			bool more;
			try
			{
				more = routine.MoveNext();
			}
			catch( Exception e )
			{
				Engine.LogException( e );
				more = false;
			}
			if( !more )
			{
				Stop( owner );
				return;
			}
			waitingFor = routine.Current;
			if( waitingFor is WaitForSeconds wait )
				resumeTime = Time.time + wait.seconds;
		}

		internal bool Ready()
		{
			if( lastFrame == Engine.frameCount )
				return false;
			if( waitingFor is WaitForSeconds )
				return Time.time >= resumeTime - 0.0001f;
			if( waitingFor is WWW www )
				return www.isDone;
			return true;
		}

		internal void Stop( MonoBehaviour owner )
		{
			stopped = true;
			owner.coroutines.Remove( this );
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds( float seconds )
		{
			this.seconds = seconds;
		}
	}
}
