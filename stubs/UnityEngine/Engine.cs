// Stand-in for the Unity engine (not rebuilt here): the stand-in's own small loop, which plays the
// scenes for the example and the tests. Scenes are registered by name. A frame of 0.02 s sends Start
// to scripts not yet started, FixedUpdate, moves the physics, sends Update, then runs the Invokes
// and Destroys that are due. The physics is the least the scripts need: gravity, boxes that stand on
// a box with no Rigidbody2D when falling onto it from above, and OnCollisionEnter2D when a contact
// begins.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Engine {
		/// <summary>The objects of the running scene.</summary>
		public static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();
		static readonly HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)> ();
		internal static readonly List<(float time, MonoBehaviour script, string method)> invokes = new List<(float, MonoBehaviour, string)> ();
		internal static readonly List<(float time, GameObject obj)> destroys = new List<(float, GameObject)> ();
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
			foreach (GameObject obj in objects.ToList ()) {
				Remove (obj);
			}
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

		public static void Step () {
			List<MonoBehaviour> scripts = objects.Where (o => o.activeSelf).SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ();
			foreach (MonoBehaviour script in scripts.Where (started.Add).ToList ()) {
				script.Send ("Start");
			}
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
			if (!objects.Remove (obj)) {
				return;
			}
			foreach (Transform child in obj.transform.children) {
				Remove (child.gameObject);
			}
			foreach (MonoBehaviour script in obj.components.OfType<MonoBehaviour> ().Where (started.Remove)) {
				script.Send ("OnDestroy");
			}
		}

		static void Physics () {
			float dt = Time.deltaTime;
			var boxes = Object.FindObjectsOfType<BoxCollider2D> ();
			foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D> ().Where (b => !b.isKinematic)) {
				Transform t = body.transform;
				var box = body.GetComponent<BoxCollider2D> ();
				float bottom = t.position.y - box.size.y / 2;
				body.velocity = new Vector2 (body.velocity.x, body.velocity.y - 9.81f * dt);
				t.position += new Vector3 (body.velocity.x * dt, body.velocity.y * dt, 0);
				foreach (BoxCollider2D other in boxes.Where (b => b != box)) {
					Vector3 p = t.position, o = other.transform.position;
					float top = o.y + other.size.y / 2;
					bool touching = Math.Abs (p.x - o.x) <= (box.size.x + other.size.x) / 2 && Math.Abs (p.y - o.y) <= (box.size.y + other.size.y) / 2;
					if (other.GetComponent<Rigidbody2D> () == null) {
						// A road is stood on when falling onto it from above, and passed through from below.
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
			foreach (MonoBehaviour script in obj.components.OfType<MonoBehaviour> ().ToList ()) {
				script.Send ("OnCollisionEnter2D", new Collision2D { gameObject = other });
			}
		}
	}
}
