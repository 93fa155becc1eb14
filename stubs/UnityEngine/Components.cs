/*
 * Stand-in for Unity's built-in components and assets: Renderer, Material, Texture, TextAsset,
 * TextMesh, AudioSource, AudioClip, Animation, Camera (orthographic, rays along +z), BoxCollider and
 * Physics.Raycast. Nothing is drawn or heard: each keeps the state that the scripts set and read.
 */
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }

		public TextAsset( string text )
		{
			this.text = text;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Texture mainTexture;
		public int renderQueue = 2000;

		public Material()
		{
		}

		public Material( Material source )
		{
			name = source.name;
			colors = new Dictionary<string, Color>( source.colors );
			offsets = new Dictionary<string, Vector2>( source.offsets );
			mainTexture = source.mainTexture;
			renderQueue = source.renderQueue;
		}

		public Color color
		{
			get { return GetColor( "_Color" ); }
			set { SetColor( "_Color", value ); }
		}

		public Color GetColor( string propertyName )
		{
			return colors.TryGetValue( propertyName, out var c ) ? c : Color.white;
		}

		public void SetColor( string propertyName, Color color )
		{
			colors[propertyName] = color;
		}

		public Vector2 GetTextureOffset( string propertyName )
		{
			return offsets.TryGetValue( propertyName, out var v ) ? v : Vector2.zero;
		}

		public void SetTextureOffset( string propertyName, Vector2 offset )
		{
			offsets[propertyName] = offset;
		}
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		bool ownMaterial;

		// The first use makes this renderer's own copy of the shared material.
		public Material material
		{
			get
			{
				if( !ownMaterial && sharedMaterial != null )
					sharedMaterial = new Material( sharedMaterial );
				ownMaterial = true;
				return sharedMaterial;
			}
			set
			{
				sharedMaterial = value;
				ownMaterial = true;
			}
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class AudioClip : Object
	{
		public float length { get; internal set; }

		public static AudioClip Create( string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream )
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		float playedAt = float.NegativeInfinity;

		// Nothing is heard here, so what plays is written out with the game time.
		public void Play()
		{
			playedAt = Time.time;
			if( clip != null )
				System.Console.WriteLine( "[" + Time.time.ToString( "F2" ) + " s] " + name + " plays " + clip.name + " (" + clip.length.ToString( "F2" ) + " s)" );
		}

		public bool isPlaying
		{
			get { return clip != null && Time.time < playedAt + clip.length; }
		}
	}

	// No animation clips exist here, so playing one changes nothing.
	public class Animation : Component
	{
		public bool Play()
		{
			return false;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray( Vector3 origin, Vector3 direction )
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public class Camera : Component
	{
		public float orthographicSize = 5f;

		// The screen maps onto the camera's view, orthographicSize high and as wide as the screen's aspect.
		public Ray ScreenPointToRay( Vector3 position )
		{
			float height = 2 * orthographicSize, width = height * Screen.width / Screen.height;
			var offset = new Vector3( ( position.x / Screen.width - 0.5f ) * width, ( position.y / Screen.height - 0.5f ) * height, 0 );
			return new Ray( transform.position + offset, new Vector3( 0, 0, 1 ) );
		}
	}

	public class Collider : Component
	{
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public static class Physics
	{
		// Rays run along +z; the nearest box in front of the origin is hit.
		public static bool Raycast( Ray ray, out RaycastHit hitInfo )
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach( var o in Engine.objects )
			{
				var box = o.GetComponent<BoxCollider>();
				if( box == null || !o.activeInHierarchy )
					continue;
				var c = o.transform.position + box.center;
				var near = c.z - box.size.z / 2 - ray.origin.z;
				bool inside = System.Math.Abs( ray.origin.x - c.x ) <= box.size.x / 2 && System.Math.Abs( ray.origin.y - c.y ) <= box.size.y / 2;
				if( inside && c.z + box.size.z / 2 >= ray.origin.z && near < hitInfo.distance )
					hitInfo = new RaycastHit { collider = box, distance = near };
			}
			return hitInfo.collider != null;
		}
	}
}
