/*
 * Stand-in for GoKit's TweenConfig, its enums and GoSpline, written from their callers in this
 * project. Each property reads its start value when a tween starts; a relative end is start + value.
 * GoSpline reads its nodes from a Resources text file, one "x, y, z" a line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public enum EaseType
{
	Linear,
	QuadIn,
	QuadOut,
	QuadInOut
}

public enum LoopType
{
	RestartFromBeginning,
	PingPong
}

public enum LookAtType
{
	None,
	TargetTransform
}

public enum MaterialColorType
{
	Color
}

public class TweenConfig
{
	// Each entry reads a target's start value and gives what shows an eased fraction of the way.
	internal readonly List<Func<Transform, Action<float>>> properties = new List<Func<Transform, Action<float>>>();
	internal int iterations = 1;
	internal LoopType loopType;
	EaseType easeType;

	public TweenConfig position( Vector3 endValue, bool isRelative = false )
	{
		properties.Add( target =>
		{
			var start = target.position;
			var end = isRelative ? start + endValue : endValue;
			return f => target.position = Vector3.LerpUnclamped( start, end, f );
		} );
		return this;
	}

	public TweenConfig positionPath( GoSpline path, bool isRelative, LookAtType lookAtType, Transform lookTarget )
	{
		properties.Add( target =>
		{
			var start = isRelative ? target.position : Vector3.zero;
			return f =>
			{
				target.position = start + path.getPointOnPath( f );
				if( lookAtType == LookAtType.TargetTransform && lookTarget != null )
					target.LookAt( lookTarget );
			};
		} );
		return this;
	}

	public TweenConfig materialColor( Color endValue, MaterialColorType colorType )
	{
		properties.Add( target =>
		{
			var material = target.renderer.material;
			var start = material.color;
			return f => material.color = Color.Lerp( start, endValue, f );
		} );
		return this;
	}

	public TweenConfig eulerAngles( Vector3 endValue )
	{
		properties.Add( target =>
		{
			var start = target.eulerAngles;
			return f => target.eulerAngles = Vector3.LerpUnclamped( start, endValue, f );
		} );
		return this;
	}

	public TweenConfig scale( float endValue )
	{
		properties.Add( target =>
		{
			var start = target.localScale;
			return f => target.localScale = Vector3.LerpUnclamped( start, Vector3.one * endValue, f );
		} );
		return this;
	}

	public TweenConfig setEaseType( EaseType easeType )
	{
		this.easeType = easeType;
		return this;
	}

	// -1 iterations run forever; ping-pong plays every second iteration backwards.
	public TweenConfig setIterations( int iterations, LoopType loopType )
	{
		this.iterations = iterations;
		this.loopType = loopType;
		return this;
	}

	internal float ease( float t )
	{
		switch( easeType )
		{
			case EaseType.QuadIn:
				return t * t;
			case EaseType.QuadOut:
				return t * ( 2 - t );
			case EaseType.QuadInOut:
				return t < 0.5f ? 2 * t * t : -1 + ( 4 - 2 * t ) * t;
			default:
				return t;
		}
	}
}

public class GoSpline
{
	readonly List<Vector3> nodes;
	readonly float length;

	public GoSpline( string pathAssetName )
	{
		var asset = (TextAsset)Resources.Load( pathAssetName );
		nodes = asset.text.Split( '\n' ).Where( l => l.Trim().Length > 0 ).Select( l =>
		{
			var v = l.Split( ',' ).Select( n => float.Parse( n, CultureInfo.InvariantCulture ) ).ToArray();
			return new Vector3( v[0], v[1], v[2] );
		} ).ToList();
		for( int i = 1; i < nodes.Count; i++ )
			length += Vector3.Distance( nodes[i - 1], nodes[i] );
	}

	// The point that lies that fraction of the whole length along the nodes.
	public Vector3 getPointOnPath( float t )
	{
		float distance = t * length;
		for( int i = 1; i < nodes.Count; i++ )
		{
			float segment = Vector3.Distance( nodes[i - 1], nodes[i] );
			if( distance <= segment || i == nodes.Count - 1 )
				return Vector3.LerpUnclamped( nodes[i - 1], nodes[i], segment > 0 ? Math.Min( distance / segment, 1f ) : 1f );
			distance -= segment;
		}
		return nodes[0];
	}
}
