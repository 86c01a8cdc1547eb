// Host-only part of the engine stand-in: the host's prefab and scene lists, one frame step (with the
// physics), input and platform setters, and the reset between tests. The game's scripts never call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		public const float frame = 0.02f;
		public static readonly Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>> ();
		public static readonly List<Action> scenes = new List<Action> ();
		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)> ();
		static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();
		internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static int building;
		internal static float clock;

		/// The live objects, in the order they were made.
		public static List<GameObject> Objects { get { return objects.ToList (); } }
		public static IDictionary<string, object> Prefs { get { return PlayerPrefs.store; } }

		public static void Reset (RuntimePlatform platform)
		{
			foreach (GameObject o in objects.ToList ()) o.Remove ();
			invokes.Clear ();
			coroutines.Clear ();
			PlayerPrefs.store.Clear ();
			Input.axes.Clear ();
			Input.touches.Clear ();
			Application.platform = platform;
			Application.loading = null;
			Time.timeScale = 1;
			clock = 0;
			AudioListener.volume = 1;
		}

		/// Destroys every object not kept by DontDestroyOnLoad and builds the scene anew.
		public static void LoadScene (int index)
		{
			foreach (GameObject o in objects.Where (o => o.transform.parent == null && !o.kept).ToList ()) o.Remove ();
			Time.timeSinceLevelLoad = 0;
			Build (() => { scenes[index] (); return null; });
		}

		public static void SetAxis (string axisName, float value) { Input.axes[axisName] = value; }

		/// One finger on Android, the mouse elsewhere; action is "down", "move" or "up".
		public static void Pointer (string action, float x, float y)
		{
			Vector2 position = action == "up" ? (Vector2)Input.mousePosition : new Vector2 (x, y);
			Input.mousePosition = new Vector3 (position.x, position.y, 0);
			if (Application.platform != RuntimePlatform.Android) {
				Input.mouseDown = action == "down";
				Input.mouseUp = action == "up";
				return;
			}
			TouchPhase phase = action == "down" ? TouchPhase.Began : action == "up" ? TouchPhase.Ended : TouchPhase.Moved;
			Input.touches.Clear ();
			Input.touches.Add (new Touch { fingerId = 0, position = position, phase = phase });
		}

		/// One frame: Start, FixedUpdate, physics, Update, due Invokes, coroutines, a pending scene load.
		public static void Step ()
		{
			// A frame always advances a fixed 0.02 s times timeScale, and FixedUpdate runs exactly
			// once when that is above zero. In Unity, frame time varies, and FixedUpdate runs zero
			// or more times a frame on its own fixed step.
			Time.deltaTime = frame * Time.timeScale;
			clock += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (MonoBehaviour b in Live<MonoBehaviour> ())
				if (!b.started && Runs (b)) {
					b.started = true;
					Call (b, "Start");
				}
			if (Time.deltaTime > 0) {
				Each ("FixedUpdate");
				Physics ();
			}
			Each ("Update");
			foreach (var i in invokes.Where (i => i.due <= clock + 0.001f).ToList ()) {
				invokes.Remove (i);
				if (!i.owner.destroyed) Call (i.owner, i.method);
			}
			foreach (var c in coroutines.ToList ()) {
				// Only an unfinished AsyncOperation holds a coroutine back. Any other yielded
				// value, WaitForSeconds included, resumes it the next frame, whereas Unity waits
				// out a WaitForSeconds.
				if (c.routine.Current is AsyncOperation op && !op.isDone && !c.owner.destroyed) continue;
				coroutines.Remove (c);
				if (!c.owner.destroyed) Resume (c.owner, c.routine);
			}
			AsyncOperation load = Application.loading;
			if (load != null && load.progress < 0.9f) {
				load.progress = 0.9f;
			} else if (load != null) {
				Application.loading = null;
				LoadScene (load.scene);
				load.progress = 1;
				load.isDone = true;
			}
			for (int i = Input.touches.Count - 1; i >= 0; i--) {
				Touch t = Input.touches[i];
				if (t.phase == TouchPhase.Ended) {
					Input.touches.RemoveAt (i);
				} else {
					t.phase = TouchPhase.Stationary;
					Input.touches[i] = t;
				}
			}
			Input.mouseDown = Input.mouseUp = false;
		}

		/// Bodies move by their velocity; a body's sphere overlapping a trigger gets OnTriggerEnter, Stay and
		/// Exit. A solid collider stops a body and keeps it resting against it; the first touch sends
		/// OnCollisionEnter.
		static void Physics ()
		{
			List<SphereCollider> colliders = Live<SphereCollider> ();
			foreach (Rigidbody body in Live<Rigidbody> ()) {
				if (!body.isKinematic) body.transform.position += body.velocity * Time.deltaTime;
				SphereCollider own = body.GetComponent<SphereCollider> ();
				if (own == null) continue;
				foreach (SphereCollider other in colliders) {
					if (other.gameObject == body.gameObject || body.destroyed) continue;
					float reach = own.radius + other.radius;
					Vector3 apart = own.transform.position - other.transform.position;
					bool inside = apart.magnitude < reach + (other.isTrigger ? 0 : 0.001f);
					if (inside && !other.isTrigger) {
						body.velocity = Vector3.zero;
						body.transform.position = other.transform.position + apart * (reach / apart.magnitude);
					}
					if (!inside) {
						// Trigger and collision messages go only to the scripts on the moving
						// body, and only sphere colliders and bodies carrying one take part. Unity
						// also sends these messages to the other object's scripts.
						if (body.touching.Remove (other) && other.isTrigger) Message (body, "OnTriggerExit", other);
					} else if (!body.touching.Add (other)) {
						if (other.isTrigger) Message (body, "OnTriggerStay", other);
					} else if (other.isTrigger) {
						Message (body, "OnTriggerEnter", other);
					} else {
						Message (body, "OnCollisionEnter", new Collision { gameObject = other.gameObject, contacts = new[] { new ContactPoint { point = other.transform.position } } });
					}
				}
			}
		}

		static void Message (Component target, string method, object value)
		{
			foreach (MonoBehaviour b in target.gameObject.components.OfType<MonoBehaviour> ().ToList ()) Call (b, method, value);
		}

		static bool Runs (MonoBehaviour b) { return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy; }

		static void Each (string method)
		{
			foreach (MonoBehaviour b in Live<MonoBehaviour> ())
				if (b.started && Runs (b)) Call (b, method);
		}

		static List<T> Live<T> () where T : Component
		{
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<T> ()).ToList ();
		}

		/// Calls the named method, private too, if the behaviour has it.
		internal static bool Call (MonoBehaviour b, string method, object value = null)
		{
			var key = (b.GetType (), method);
			if (!methods.TryGetValue (key, out MethodInfo m)) methods[key] = m = key.Item1.GetMethod (method, Any);
			if (m == null) return false;
			try {
				m.Invoke (b, m.GetParameters ().Length == 0 ? null : new[] { value });
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
			return true;
		}

		internal static void Resume (MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext ()) coroutines.Add ((owner, routine));
		}

		internal static void Awaken (GameObject o, bool deep)
		{
			if (!o.activeInHierarchy) return;
			foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour> ().ToList ())
				if (!b.awoken) {
					b.awoken = true;
					Call (b, "Awake");
				}
			if (deep) foreach (Transform child in o.transform.children.ToList ()) Awaken (child.gameObject, true);
		}

		/// Builds a fresh copy from the prefab's definition and activates it: Awake at once, Start before its
		/// first Update.
		internal static GameObject Spawn (GameObject prefab)
		{
			return Build (() => {
				GameObject copy = prefab.definition ();
				copy.name += "(Clone)";
				return copy;
			});
		}

		static GameObject Build (Func<GameObject> definition)
		{
			int first = objects.Count;
			building++;
			GameObject root;
			try {
				root = definition ();
			} finally {
				building--;
			}
			foreach (GameObject o in objects.Skip (first).ToList ()) Awaken (o, false);
			return root;
		}
	}
}
