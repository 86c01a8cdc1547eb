// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): plain C# objects that let the game's scripts run. Nothing is rendered.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Plain objects that imitate Unity's object model: a live GameObject joins Engine.objects and
	/// takes its Transform as its first component. Remove marks the object, its components and its
	/// children destroyed, which turns their bool conversion false.
	/// </summary>
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.destroyed; }

		public static Object Instantiate (Object original) { return Engine.Spawn ((GameObject)original); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// The rotation argument is ignored here, unlike Unity, which applies it to the copy.
			GameObject copy = Engine.Spawn ((GameObject)original);
			copy.transform.position = position;
			return copy;
		}

		public static void Destroy (Object o)
		{
			// In this stub, Destroy takes effect at once and ignores anything but a GameObject,
			// unlike Unity, which also destroys components and defers removal to the end of the
			// frame.
			if (o is GameObject g && !g.destroyed) {
				g.transform.parent = null;
				g.Remove ();
			}
		}

		public static void DontDestroyOnLoad (Object o) { ((GameObject)o).kept = true; }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true, kept;
		internal System.Func<GameObject> definition;
		internal readonly List<Component> components = new List<Component> ();
		public Transform transform { get; }

		public GameObject (string name) : this (name, true) {}

		internal GameObject (string name, bool live)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add (transform);
			if (live) Engine.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public Light light { get { return GetComponent<Light> (); } }

		public void SetActive (bool value)
		{
			active = value;
			if (value) Engine.Awaken (this, true);
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }

		public T GetComponentInChildren<T> () where T : Component
		{
			return GetComponent<T> () ?? transform.children.Select (c => c.gameObject.GetComponentInChildren<T> ()).FirstOrDefault (c => c != null);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add (component);
			if (Engine.building == 0) Engine.Awaken (this, false);
			return component;
		}

		public void SendMessage (string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToList ())
				received |= Engine.Call (b, methodName, value);
			if (!received) Debug.Log ("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Engine.objects.FirstOrDefault (o => o.tag == tag && o.activeInHierarchy);
		}

		public static GameObject FindWithTag (string tag) { return FindGameObjectWithTag (tag); }

		internal void Remove ()
		{
			destroyed = true;
			Engine.objects.Remove (this);
			foreach (Component c in components) c.destroyed = true;
			foreach (Transform child in transform.children) child.gameObject.Remove ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Light light { get { return GetComponent<Light> (); } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () where T : Component { return gameObject.GetComponentInChildren<T> (); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke (string methodName, float time) { Engine.invokes.Add ((this, methodName, Engine.clock + time)); }

		public void StartCoroutine (string methodName)
		{
			Engine.Resume (this, (System.Collections.IEnumerator)GetType ().GetMethod (methodName, Engine.Any).Invoke (this, null));
		}
	}

	/// Only the yaw (y) turns directions here; that is all the game steers with.
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition, localEulerAngles;

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Transform GetChild (int index) { return children[index]; }

		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + parent.Turn (localPosition, 1); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint (value); }
		}

		public Vector3 eulerAngles {
			get { return parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles; }
			set { localEulerAngles = parent == null ? value : value - parent.eulerAngles; }
		}

		public Vector3 forward { get { return Turn (new Vector3 (0, 0, 1), 1); } }

		public void Rotate (float x, float y, float z) { localEulerAngles += new Vector3 (x, y, z); }

		public Vector3 InverseTransformDirection (Vector3 direction) { return Turn (direction, -1); }

		public Vector3 InverseTransformPoint (Vector3 point) { return Turn (point - position, -1); }

		Vector3 Turn (Vector3 v, float sign)
		{
			float a = sign * eulerAngles.y * System.MathF.PI / 180, c = System.MathF.Cos (a), s = System.MathF.Sin (a);
			return new Vector3 (v.x * c + v.z * s, v.y, v.z * c - v.x * s);
		}
	}
}
