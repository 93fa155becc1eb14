/*
 * Stand-in for Unity's value types (Vector2, Vector3, Quaternion, Color) and Mathf: only the members
 * that the scripts, the tween kit stand-in and the host call.
 */
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2( float x, float y )
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2( 0, 0 ); } }
		public static Vector2 operator +( Vector2 a, Vector2 b ) { return new Vector2( a.x + b.x, a.y + b.y ); }
		public static Vector2 operator *( Vector2 a, float d ) { return new Vector2( a.x * d, a.y * d ); }

		public override string ToString()
		{
			return string.Format( "({0:F1}, {1:F1})", x, y );
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3( float x, float y, float z )
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3( 0, 0, 0 ); } }
		public static Vector3 one { get { return new Vector3( 1, 1, 1 ); } }
		public static Vector3 up { get { return new Vector3( 0, 1, 0 ); } }
		public float magnitude { get { return (float)Math.Sqrt( x * x + y * y + z * z ); } }
		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
		public static Vector3 operator *( Vector3 a, float d ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }

		public static float Distance( Vector3 a, Vector3 b )
		{
			return ( a - b ).magnitude;
		}

		public static Vector3 LerpUnclamped( Vector3 a, Vector3 b, float t )
		{
			return a + ( b - a ) * t;
		}

		public override string ToString()
		{
			return string.Format( "({0:F1}, {1:F1}, {2:F1})", x, y, z );
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color( float r, float g, float b, float a = 1f )
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color( 1, 1, 1 ); } }
		public static Color black { get { return new Color( 0, 0, 0 ); } }
		public static Color grey { get { return new Color( 0.5f, 0.5f, 0.5f ); } }
		public static Color green { get { return new Color( 0, 1, 0 ); } }
		public static Color magenta { get { return new Color( 1, 0, 1 ); } }

		public static Color Lerp( Color a, Color b, float t )
		{
			t = Mathf.Clamp( t, 0f, 1f );
			return new Color( a.r + ( b.r - a.r ) * t, a.g + ( b.g - a.g ) * t, a.b + ( b.b - a.b ) * t, a.a + ( b.a - a.a ) * t );
		}

		public override string ToString()
		{
			return string.Format( "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a );
		}
	}

	public static class Mathf
	{
		/// <summary>
		/// Both Clamp overloads hand off to .NET's Math.Clamp, which throws an ArgumentException
		/// when min is greater than max; Unity's Mathf.Clamp never throws and just compares the
		/// value against each bound in turn.
		/// </summary>
		public static int Clamp( int value, int min, int max )
		{
			return Math.Clamp( value, min, max );
		}

		public static float Clamp( float value, float min, float max )
		{
			return Math.Clamp( value, min, max );
		}

		public static int Max( int a, int b )
		{
			return Math.Max( a, b );
		}

		public static float Lerp( float a, float b, float t )
		{
			return a + ( b - a ) * Clamp( t, 0f, 1f );
		}
	}
}
