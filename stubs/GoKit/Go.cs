/*
 * Stand-in for the GoKit tween kit, written from its callers in this project: Go.to plays a tween at
 * once, a hidden Go component advances every playing tween each frame, chains play their tweens one
 * after another and flows at the times they were inserted at.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Go : MonoBehaviour
{
	static Go instance;
	readonly List<AbstractGoTween> tweens = new List<AbstractGoTween>();

	public static Tween to( Transform target, float duration, TweenConfig config )
	{
		var tween = new Tween( target, duration, config );
		addTween( tween );
		return tween;
	}

	public static void addTween( AbstractGoTween tween )
	{
		if( instance == null )
			instance = new GameObject( "GoKit" ).AddComponent<Go>();
		instance.tweens.Add( tween );
	}

	void Update()
	{
		foreach( var tween in tweens.ToArray() )
		{
			if( tween.update( Time.deltaTime ) )
				tweens.Remove( tween );
		}
	}
}

public abstract class AbstractGoTween
{
	protected int iterations = 1;
	protected LoopType loopType;
	Action<AbstractGoTween> onComplete;
	float elapsed;

	// The length of one iteration.
	public abstract float duration { get; }

	public float totalDuration { get { return duration * iterations; } }

	public void setOnCompleteHandler( Action<AbstractGoTween> onComplete )
	{
		this.onComplete = onComplete;
	}

	// Advances the tween and tells whether it has run all its iterations (-1 runs forever).
	public bool update( float deltaTime )
	{
		elapsed += deltaTime;
		bool done = iterations >= 0 && elapsed >= totalDuration;
		goTo( done ? totalDuration : elapsed );
		if( done )
			onComplete?.Invoke( this );
		return done;
	}

	// Shows the tween as it is at that time since its start, iterations included.
	public void goTo( float time )
	{
		int iteration = duration > 0 ? (int)( time / duration ) : 0;
		if( iterations >= 0 && iteration >= iterations )
			iteration = iterations - 1;
		float t = time - iteration * duration;
		if( loopType == LoopType.PingPong && iteration % 2 == 1 )
			t = duration - t;
		goToIteration( iteration, t );
	}

	protected abstract void goToIteration( int iteration, float time );
}

public class Tween : AbstractGoTween
{
	readonly Transform target;
	readonly float tweenDuration;
	readonly TweenConfig config;
	List<Action<float>> properties;

	public Tween( Transform target, float duration, TweenConfig config )
	{
		this.target = target;
		tweenDuration = duration;
		this.config = config;
		iterations = config.iterations;
		loopType = config.loopType;
	}

	public override float duration { get { return tweenDuration; } }

	// The start values are read when the tween first shows a time.
	protected override void goToIteration( int iteration, float time )
	{
		if( properties == null )
			properties = config.properties.ConvertAll( start => start( target ) );
		float eased = config.ease( tweenDuration > 0 ? Mathf.Clamp( time / tweenDuration, 0f, 1f ) : 1f );
		foreach( var property in properties )
			property( eased );
	}

	// Makes the next start read the values again, for a chain or flow that runs again.
	internal void restart()
	{
		properties = null;
	}
}

public class TweenFlow : AbstractGoTween
{
	readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();
	float length;
	int shownIteration;

	public TweenFlow()
	{
		Go.addTween( this );
	}

	public override float duration { get { return length; } }

	public TweenFlow setIterations( int iterations )
	{
		this.iterations = iterations;
		return this;
	}

	public TweenFlow insert( float startTime, Tween tween )
	{
		items.Add( new KeyValuePair<float, Tween>( startTime, tween ) );
		length = Math.Max( length, startTime + tween.totalDuration );
		return this;
	}

	protected override void goToIteration( int iteration, float time )
	{
		// A new iteration first shows the last one's end, then starts every tween again.
		if( iteration != shownIteration )
		{
			foreach( var item in items )
			{
				item.Value.goTo( item.Value.totalDuration );
				item.Value.restart();
			}
			shownIteration = iteration;
		}
		foreach( var item in items )
		{
			if( time >= item.Key )
				item.Value.goTo( Math.Min( time - item.Key, item.Value.totalDuration ) );
		}
	}
}

public class TweenChain : TweenFlow
{
	public new TweenChain setIterations( int iterations )
	{
		base.setIterations( iterations );
		return this;
	}

	public TweenChain append( Tween tween )
	{
		insert( duration, tween );
		return this;
	}
}
