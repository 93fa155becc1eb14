/*
 * Stand-in for Unity's scene objects (UnityEngine.Object, GameObject, Component, Transform): only the
 * members that the scripts and the host call, kept plain. Destroyed objects compare equal to null,
 * as in Unity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		public static bool operator ==( Object a, Object b )
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals( a, b );
		}

		public static bool operator !=( Object a, Object b )
		{
			return !( a == b );
		}

		public override bool Equals( object other )
		{
			return other is Object o ? this == o : other == null && destroyed;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override string ToString()
		{
			// Gives the bare name, where Unity's ToString adds the type in brackets after it.
			return name;
		}

		public static void Destroy( Object obj, float t = 0f )
		{
			Engine.destroys.Add( new KeyValuePair<Object, float>( obj, Time.time + t ) );
		}

		// Copies the object with its children and components; fields that point into the copied
		// hierarchy are pointed at the copies.
		public static Object Instantiate( Object original, Vector3 position, Quaternion rotation )
		{
			var map = new Dictionary<Object, Object>();
			// Only a GameObject can be copied in this stub; passing a component throws an invalid
			// cast, whereas Unity copies the component's whole object and returns the copied
			// component.
			var copy = Copy( (GameObject)original, null, map );
			copy.name = original.name + "(Clone)";
			// The rotation argument is ignored and the copy keeps the original's angles, unlike
			// Unity, which gives the copy that rotation.
			copy.transform.position = position;
			foreach( var pair in map )
			{
				if( pair.Key is Component && !( pair.Key is Transform ) )
					CopyFields( (Component)pair.Key, (Component)pair.Value, map );
			}
			return copy;
		}

		static GameObject Copy( GameObject original, Transform parent, Dictionary<Object, Object> map )
		{
			var copy = new GameObject( original.name );
			copy.activeSelf = original.activeSelf;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.eulerAngles = original.transform.eulerAngles;
			copy.transform.localScale = original.transform.localScale;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach( var component in original.components )
			{
				if( !( component is Transform ) )
					map[component] = copy.AddComponent( component.GetType() );
			}
			foreach( Transform child in original.transform )
				Copy( child.gameObject, copy.transform, map );
			return copy;
		}

		static void CopyFields( Component from, Component to, Dictionary<Object, Object> map )
		{
			for( var type = from.GetType(); type != typeof( Component ) && type != typeof( MonoBehaviour ); type = type.BaseType )
			{
				foreach( var field in type.GetFields( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly ) )
				{
					var value = field.GetValue( from );
					if( value is Object[] array )
					{
						var copied = (Object[])array.Clone();
						for( int i = 0; i < copied.Length; i++ )
							copied[i] = Mapped( copied[i], map );
						value = copied;
					}
					field.SetValue( to, value is Object o ? Mapped( o, map ) : value );
				}
			}
		}

		static Object Mapped( Object o, Dictionary<Object, Object> map )
		{
			return (object)o != null && map.TryGetValue( o, out var copy ) ? copy : o;
		}
	}

	public class GameObject : Object
	{
		public Transform transform { get; private set; }
		public bool activeSelf { get; internal set; } = true;
		internal List<Component> components = new List<Component>();

		public GameObject( string name )
		{
			this.name = name;
			transform = (Transform)AddComponent( typeof( Transform ) );
			Engine.objects.Add( this );
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && ( transform.parent == null || transform.parent.gameObject.activeInHierarchy ); }
		}

		public bool active
		{
			get { return activeSelf; }
			set { SetActive( value ); }
		}

		public void SetActive( bool value )
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent( typeof( T ) );
		}

		public Component AddComponent( Type type )
		{
			var component = (Component)Activator.CreateInstance( type );
			component.gameObject = this;
			components.Add( component );
			if( component is MonoBehaviour behaviour )
				Engine.behaviours.Add( behaviour );
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach( var component in components )
			{
				if( component is T found )
					return found;
			}
			return null;
		}

		public static GameObject Find( string name )
		{
			return Engine.objects.Find( o => o.name == name && o.activeInHierarchy );
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	// Position is the parent's position plus the local one; rotation and scale are not inherited.
	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 eulerAngles;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// Setting the parent keeps localPosition, so the world position moves with the new
				// parent, unlike Unity, where assigning parent keeps the world position.
				parentTransform?.children.Remove( this );
				parentTransform = value;
				value?.children.Add( this );
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public void Rotate( Vector3 eulers )
		{
			eulerAngles += eulers;
		}

		public void LookAt( Transform target )
		{
			var d = target.position - position;
			float flat = (float)Math.Sqrt( d.x * d.x + d.z * d.z );
			eulerAngles = new Vector3( (float)( -Math.Atan2( d.y, flat ) * 180 / Math.PI ), (float)( Math.Atan2( d.x, d.z ) * 180 / Math.PI ), 0 );
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}
}
