// Stand-in for the Unity engine (not rebuilt here): the value types and static services that the
// game's scripts call. PlayerPrefs are kept, as on a phone, between launches in PlayerPrefs.txt in
// the working folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public record struct Vector2 (float x, float y) {
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
		public static Vector2 MoveTowards (Vector2 current, Vector2 target, float maxDistanceDelta) => Vector3.MoveTowards (current, target, maxDistanceDelta);
	}

	public record struct Vector3 (float x, float y, float z) {
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);

		/// <summary>Lands exactly on the target when it is within the step.</summary>
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			float length = (float)Math.Sqrt (d.x * d.x + d.y * d.y + d.z * d.z);
			if (length <= maxDistanceDelta || length == 0) {
				return target;
			}
			float k = maxDistanceDelta / length;
			return new Vector3 (current.x + d.x * k, current.y + d.y * k, current.z + d.z * k);
		}
	}

	public record struct Quaternion (float x, float y, float z, float w) {
		/// <summary>Rotates about z, then x, then y, by the given degrees.</summary>
		public static Quaternion Euler (Vector3 euler) {
			float d = MathF.PI / 180;
			var q = System.Numerics.Quaternion.CreateFromYawPitchRoll (euler.y * d, euler.x * d, euler.z * d);
			return new Quaternion (q.X, q.Y, q.Z, q.W);
		}
	}

	public record struct Color (float r, float g, float b, float a);

	public static class Time {
		public static float deltaTime => 0.02f;
		public static float time => Engine.frame * deltaTime;
	}

	public static class Input {
		public static bool GetMouseButtonDown (int button) => button == 0 && Engine.tapped;
	}

	public static class Random {
		static readonly System.Random random = new System.Random (1);

		/// <summary>The upper bound is exclusive. Seeded alike at every launch, so a run can be repeated.</summary>
		public static int Range (int min, int max) => random.Next (min, max);
	}

	public static class Application {
		/// <summary>The current scene ends and the named one loads at the end of this frame.</summary>
		public static void LoadLevel (string name) {
			Engine.level = name;
		}
	}

	public static class PlayerPrefs {
		const string FileName = "PlayerPrefs.txt";
		static readonly Dictionary<string, string> prefs = File.Exists (FileName)
			? File.ReadAllLines (FileName).Select (l => l.Split ('\t')).ToDictionary (p => p[0], p => p[1])
			: new Dictionary<string, string> ();

		public static string GetString (string key) => prefs.TryGetValue (key, out string value) ? value : "";
		public static int GetInt (string key) => int.TryParse (GetString (key), out int value) ? value : 0;

		public static void SetString (string key, string value) {
			prefs[key] = value;
		}

		public static void SetInt (string key, int value) {
			prefs[key] = value.ToString ();
		}

		public static void Save () {
			File.WriteAllLines (FileName, prefs.Select (p => p.Key + "\t" + p.Value));
		}

		public static void DeleteAll () {
			prefs.Clear ();
		}
	}
}
