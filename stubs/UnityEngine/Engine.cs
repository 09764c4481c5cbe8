// Stand-in for the Unity engine (not rebuilt here): its own small loop, which plays the scenes,
// registered by name, for the example and the tests, and the least physics the scripts need.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Engine {
		/// <summary>The objects of the running scene.</summary>
		public static readonly List<GameObject> objects = new ();
		static readonly Dictionary<string, Action> scenes = new ();
		static readonly HashSet<MonoBehaviour> started = new ();
		static readonly HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new ();
		internal static readonly List<(float time, MonoBehaviour script, string method)> invokes = new ();
		internal static readonly List<(float time, GameObject obj)> destroys = new ();
		internal static int frame;
		internal static bool tapped;
		internal static string level;

		public static string scene { get; private set; }

		public static void Register (string name, Action build) {
			scenes[name] = build;
		}

		/// <summary>Holds the object outside the scene: it gets no messages until a copy is made.</summary>
		public static GameObject Prefab (GameObject obj) {
			Remove (obj);
			return obj;
		}

		public static void Load (string name) {
			End ();
			scene = name;
			scenes[name] ();
		}

		/// <summary>Ends the running scene: its objects leave it and their scripts get OnDestroy.</summary>
		public static void End () {
			objects.ToList ().ForEach (Remove);
			invokes.Clear ();
			destroys.Clear ();
			contacts.Clear ();
		}

		/// <summary>The screen is tapped in the next frame.</summary>
		public static void Tap () {
			tapped = true;
		}

		public static void Play (float seconds) {
			for (int n = (int)Math.Round (seconds / Time.deltaTime); n > 0; n--) {
				Step ();
			}
		}

		/// <summary>One frame: Awake, then Start, for scripts not yet started, FixedUpdate, the physics,
		/// Update, then the Invokes and Destroys that are due.</summary>
		public static void Step () {
			var scripts = objects.Where (o => o.activeSelf).SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ();
			var fresh = scripts.Where (started.Add).ToList ();
			fresh.ForEach (s => s.Send ("Awake"));
			fresh.ForEach (s => s.Send ("Start"));
			scripts.ForEach (s => s.Send ("FixedUpdate"));
			Physics ();
			scripts.ForEach (s => s.Send ("Update"));
			float now = Time.time + 0.001f;
			foreach (var invoke in invokes.Where (i => i.time <= now).OrderBy (i => i.time).ToList ()) {
				invokes.Remove (invoke);
				if (objects.Contains (invoke.script.gameObject)) {
					invoke.script.Send (invoke.method);
				}
			}
			foreach (var destroy in destroys.Where (d => d.time <= now).ToList ()) {
				destroys.Remove (destroy);
				Remove (destroy.obj);
			}
			tapped = false;
			frame++;
			if (level != null) {
				string name = level;
				level = null;
				Load (name);
			}
		}

		static void Remove (GameObject obj) {
			if (objects.Remove (obj)) {
				obj.transform.children.ForEach (c => Remove (c.gameObject));
				obj.components.OfType<MonoBehaviour> ().Where (started.Remove).ToList ().ForEach (s => s.Send ("OnDestroy"));
			}
		}

		/// <summary>Bodies that are not kinematic fall and move by their velocity. Falling onto a box with no
		/// Rigidbody2D from above, they stand on it; it is passed through from below. A contact that begins
		/// sends OnCollisionEnter2D to both objects.</summary>
		static void Physics () {
			float dt = Time.deltaTime;
			var boxes = Object.FindObjectsOfType<BoxCollider2D> ();
			foreach (var body in Object.FindObjectsOfType<Rigidbody2D> ().Where (b => !b.isKinematic)) {
				Transform t = body.transform;
				var box = body.GetComponent<BoxCollider2D> ();
				float bottom = t.position.y - box.size.y / 2;
				body.velocity = new Vector2 (body.velocity.x, body.velocity.y - 9.81f * dt);
				t.position += new Vector3 (body.velocity.x * dt, body.velocity.y * dt, 0);
				foreach (var other in boxes.Where (b => b != box)) {
					Vector3 p = t.position, o = other.transform.position;
					float top = o.y + other.size.y / 2;
					bool touching = Math.Abs (p.x - o.x) <= (box.size.x + other.size.x) / 2 && Math.Abs (p.y - o.y) <= (box.size.y + other.size.y) / 2;
					if (other.GetComponent<Rigidbody2D> () == null) {
						touching = touching && body.velocity.y <= 0 && bottom >= top - 0.001f;
						if (touching) {
							t.position = new Vector3 (p.x, top + box.size.y / 2, p.z);
							body.velocity = new Vector2 (body.velocity.x, 0);
						}
					}
					if (!touching) {
						contacts.Remove ((box, other));
					} else if (contacts.Add ((box, other))) {
						Collide (body.gameObject, other.gameObject);
						Collide (other.gameObject, body.gameObject);
					}
				}
			}
		}

		static void Collide (GameObject obj, GameObject other) {
			obj.components.OfType<MonoBehaviour> ().ToList ().ForEach (s => s.Send ("OnCollisionEnter2D", new Collision2D { gameObject = other }));
		}
	}
}
