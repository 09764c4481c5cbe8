using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>Plays the scenes as the example builds them, from cleared PlayerPrefs, keeping what they write.</summary>
public abstract class SceneTest {
	readonly StringWriter log = new ();

	protected SceneTest () {
		PlayerPrefs.DeleteAll ();
		Console.SetOut (log);
		Scenes.Register ();
	}

	protected string Log => log.ToString ();

	protected static PlayerScript LoadGame () {
		Engine.Load ("GameScene");
		Engine.Step ();
		return UnityEngine.Object.FindObjectOfType<PlayerScript> ();
	}

	protected static void Tap () {
		Engine.Tap ();
		Engine.Step ();
	}

	protected static GameObject[] Clones (string name) => Engine.objects.Where (o => o.name == name + "(Clone)").ToArray ();

	protected static string Road (GameObject platform, string child) => platform.transform.FindChild ("Road").FindChild (child).GetComponent<TextMesh> ().text;

	protected static float VerticalVelocity (PlayerScript player) => player.GetComponent<Rigidbody2D> ().velocity.y;

	/// <summary>An enemy car runs into the car.</summary>
	protected static void Crash (PlayerScript player) {
		UnityEngine.Object.Instantiate (player.EnemyCarObj, player.transform.position, default);
		Engine.Step ();
	}

	/// <summary>Holds the car still at the given height, out of the physics.</summary>
	protected static void Lift (PlayerScript player, float y) {
		player.GetComponent<Rigidbody2D> ().isKinematic = true;
		player.transform.position = new Vector3 (0, y, 0);
	}
}
