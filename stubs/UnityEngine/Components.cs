// Stand-in for the Unity engine's built-in components (Rigidbody, colliders, Light, AudioSource, Camera,
// UI.Slider) and the data they hand to scripts. The physics they take part in runs in Engine.Step.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		bool kinematic;
		internal readonly HashSet<Collider> touching = new HashSet<Collider> ();

		/// A kinematic body stands still.
		public bool isKinematic {
			get { return kinematic; }
			set { kinematic = value; if (value) velocity = Vector3.zero; }
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Light : Behaviour {}

	public class AudioClip : Object
	{
		public AudioClip (string name) { this.name = name; }
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1;

		public void Stop () {}

		public void PlayOneShot (AudioClip clip) { Debug.Log ("PlayOneShot " + clip.name); }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	/// An orthographic UI camera of size 1 centred on the origin: world y -1..1 spans the screen's height,
	/// and x is scaled alike from the screen's centre.
	public class Camera : Behaviour
	{
		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			return new Vector3 (Screen.width / 2f + p.x * Screen.height / 2f, Screen.height / 2f + p.y * Screen.height / 2f, p.z);
		}
	}
}

namespace UnityEngine.UI
{
	public class Slider : MonoBehaviour
	{
		public float value;
	}
}
