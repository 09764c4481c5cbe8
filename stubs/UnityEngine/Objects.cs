// Stand-in for the Unity engine (not rebuilt here): the objects, components and script base class
// that the game's scripts call. Components hold values; nothing is rendered and no sound is played:
// PlayOneShot, SetTrigger and print write a line.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		/// <summary>Copies the object with its children and components into the running scene.</summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = Copy ((GameObject)original, null);
			copy.name += "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		static GameObject Copy (GameObject original, Transform parent) {
			var copy = new GameObject (original.name);
			foreach (Component component in original.components.Skip (1)) {
				var clone = (Component)component.MemberwiseClone ();
				clone.gameObject = copy;
				copy.components.Add (clone);
			}
			copy.SetActive (original.activeSelf);
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.rotation = original.transform.rotation;
			foreach (Transform child in original.transform.children) {
				Copy (child.gameObject, copy.transform);
			}
			return copy;
		}

		/// <summary>The object and its children leave the scene at the end of the frame that is due.</summary>
		public static void Destroy (Object obj, float t = 0) {
			Engine.destroys.Add ((Time.time + t, (GameObject)obj));
		}

		public static T[] FindObjectsOfType<T> () where T : Component =>
			Engine.objects.SelectMany (o => o.components).OfType<T> ().ToArray ();

		public static T FindObjectOfType<T> () where T : Component => FindObjectsOfType<T> ().FirstOrDefault ();
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new ();

		public bool activeSelf { get; private set; } = true;
		public Transform transform => (Transform)components[0];

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public T AddComponent<T> () where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () where T : class => components.OfType<T> ().FirstOrDefault ();

		public void SetActive (bool value) {
			activeSelf = value;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T> () where T : class => gameObject.GetComponent<T> ();
	}

	/// <summary>A child keeps its offset from its parent and moves with it.</summary>
	public class Transform : Component {
		internal Vector3 localPosition;
		internal readonly List<Transform> children = new ();
		Transform parentTransform;
		public Quaternion rotation;

		public Vector3 position {
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public Transform parent {
			get => parentTransform;
			set {
				parentTransform?.children.Remove (this);
				parentTransform = value;
				value?.children.Add (this);
			}
		}

		public Transform FindChild (string name) => children.FirstOrDefault (c => c.gameObject.name == name);
	}

	public class MonoBehaviour : Component {
		public static void print (object message) {
			Console.WriteLine (message);
		}

		public void Invoke (string methodName, float time) {
			Engine.invokes.Add ((Time.time + time, this, methodName));
		}

		/// <summary>Calls the script's method of that name, private or public, if it has one.</summary>
		internal void Send (string methodName, params object[] args) {
			GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, args);
		}
	}

	public class Camera : Component {
		public Color backgroundColor;
		public static Camera main => FindObjectOfType<Camera> ();
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class TextMesh : Component {
		public string text;
	}

	public class AudioClip : Object { }

	public class AudioSource : Component {
		public void PlayOneShot (AudioClip clip) {
			Console.WriteLine (gameObject.name + " plays " + clip.name);
		}
	}

	public class Animator : Component {
		public void SetTrigger (string name) {
			Console.WriteLine (gameObject.name + " trigger " + name);
		}
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public bool isKinematic;
	}

	public class BoxCollider2D : Component {
		public Vector2 size;
	}

	public class Collision2D {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}
}
