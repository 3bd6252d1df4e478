// A plain stand-in for the Unity engine, not the engine: objects, components and one frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class GameObject {
		public string name, tag = "Untagged";
		public Transform transform;
		List<Component> components = new List<Component> ();
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}
		public GameObject gameObject => this;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive (bool value) => activeSelf = value;
		public T AddComponent<T> () where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add (c);
			return c;
		}
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public Component GetComponent (Type type) => components.FirstOrDefault (type.IsInstanceOfType);
		public T[] GetComponents<T> () => components.OfType<T> ().ToArray ();
		/// <summary>
		/// An undefined tag gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) => Engine.objects.Find (o => o.tag == tag && o.activeInHierarchy);
		/// <summary>
		/// Inactive objects are found too, unlike Unity's Find, which returns only active ones. The
		/// tests read inactive objects' state through it.
		/// </summary>
		public static GameObject Find (string name) => Engine.objects.Find (o => o.name == name);
		public void SendMessage (string method, object value) {
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour> ())
				b.dispatch (method, value);
		}
	}

	public class Component {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		public Component GetComponent (Type type) => gameObject.GetComponent (type);
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public void Invoke (string method, float time) => Engine.at (time, () => dispatch (method));
		public void StartCoroutine (IEnumerator routine) => Engine.resume (routine);
		public static void print (object message) => Console.WriteLine (message);
		internal void dispatch (string method, params object[] args) =>
			GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, args);
	}

	public class Collider : Component {}
	public class Animator : Behaviour {}
	public class Animation : Behaviour {}
	public class MeshRenderer : Behaviour {}

	public class Rigidbody : Component {
		public bool isKinematic;
		internal float speed;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) => random.Next (min, max);
	}

	/// <summary>
	/// The engine's loop: Frame runs one frame of 0.02 s, Clear empties the scene.
	/// </summary>
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject> ();
		static List<(float time, Action call)> due = new List<(float, Action)> ();
		static float time;
		const float step = 0.02f;

		internal static void at (float delay, Action call) => due.Add ((time + delay, call));
		internal static void resume (IEnumerator routine) {
			if (routine.MoveNext ())
				at ((routine.Current as WaitForSeconds)?.seconds ?? 0, () => resume (routine));
		}
		public static void Frame () {
			List<GameObject> live = objects.Where (o => o.activeInHierarchy).ToList ();
			List<MonoBehaviour> behaviours = live.SelectMany (o => o.GetComponents<MonoBehaviour> ()).Where (b => b.enabled).ToList ();
			foreach (MonoBehaviour b in behaviours.Where (b => !b.started)) {
				b.started = true;
				b.dispatch ("Start");
			}
			foreach (Rigidbody r in live.SelectMany (o => o.GetComponents<Rigidbody> ()).Where (r => !r.isKinematic)) {
				// Bodies fall at 9.81 units per second squared with no collision, so unlike
				// Unity's physics nothing ever stops them. After 50 frames (1 s), a body has
				// dropped about 5.0 units.
				r.speed += 9.81f * step;
				r.transform.position = r.transform.position - new Vector3 (0, r.speed * step, 0);
			}
			foreach (MonoBehaviour b in behaviours)
				b.dispatch ("Update");
			time += step;
			List<(float time, Action call)> now = due.Where (d => d.time <= time + 0.001f).ToList ();
			due.RemoveAll (now.Contains);
			now.ForEach (d => d.call ());
			foreach (MonoBehaviour b in behaviours)
				b.dispatch ("LateUpdate");
		}
		public static void Clear () {
			objects.Clear ();
			due.Clear ();
			time = 0;
		}
	}
}
