// The start: does the engine's part. It builds the game's two scenes as they hold them, plays them
// on the engine stand-in and taps at the seconds on its command line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	public static void Register () {
		Engine.Register ("Splash", () => new GameObject ("Splash").AddComponent<spalshScript> ());
		Engine.Register ("GameScene", BuildGame);
	}

	/// <summary>
	/// The parent is set before the position, so the setter stores an offset from it: Exhaust at
	/// (-3.5, -1.9) under the car at (-3, -1.75) keeps (-0.5, -0.15) and moves with the car.
	/// </summary>
	static GameObject Make (string name, float x, float y, GameObject parent = null) {
		var obj = new GameObject (name);
		obj.transform.parent = parent?.transform;
		obj.transform.position = new Vector3 (x, y, 0);
		return obj;
	}

	static GameObject Box (GameObject obj, float width, float height) {
		obj.AddComponent<BoxCollider2D> ().size = new Vector2 (width, height);
		return obj;
	}

	static T With<T> (string name, GameObject parent = null) where T : Component, new() {
		return Make (name, 0, 0, parent).AddComponent<T> ();
	}

	static void BuildGame () {
		With<Camera> ("Main Camera").transform.position = new Vector3 (0, 0, -10);
		var ads = With<AdsScript> ("Ads");
		ads.Interstitialad = "ca-app-pub-0000000000000000/0000000000";
		ads.testDevice = "TEST-DEVICE-ID";
		// The ground the car starts on: like a road with no number, its top two below road 1.
		Box (Make ("Ground", 0, -2.05f), 8, 0.1f);
		// A box 0.5 high centred at -1.75 has its bottom at -2.0, the ground's top (-2.05 + 0.05),
		// so the physics lands the car there in its first frame.
		GameObject car = Box (Make ("Car", -3, -1.75f), 1, 0.5f);
		var player = car.AddComponent<PlayerScript> ();
		car.AddComponent<Rigidbody2D> ();
		car.AddComponent<AudioSource> ();
		player.Exhaust = Make ("Exhaust", -3.5f, -1.9f, car);
		player.HelpTextObj = Make ("HelpText", 0, 1);
		player.HelpScreen = With<Animator> ("HelpScreen").gameObject;
		player.GameOverStuff = Make ("GameOverStuff", 0, 0);
		player.GameOverScore = With<Text> ("GameOverScore", player.GameOverStuff).gameObject;
		player.GameOverHighScore = With<Text> ("GameOverHighScore", player.GameOverStuff).gameObject;
		player.ScoreObj = With<Renderer> ("Score").gameObject;
		player.ScoreObj.AddComponent<TextMesh> ().text = "0";
		player.adsObj = ads.gameObject;
		player.Jump = new AudioClip { name = "jump" };
		player.Crash = new AudioClip { name = "crash" };
		player.Success = new AudioClip { name = "success" };
		player.play = new AudioClip { name = "play" };

		// Prefabs, held outside the scene.
		GameObject platform = Make ("Platform", 0, 0);
		// The road's 0.1 box sits 0.05 below its platform, so its top is the platform's y: on a
		// road at 0 the car's centre rests at 0.25.
		GameObject road = Box (Make ("Road", 0, -0.05f, platform), 8, 0.1f);
		With<TextMesh> ("Level", road);
		With<TextMesh> ("Info", road);
		player.PlatformClone = Engine.Prefab (platform);
		GameObject enemy = Box (With<EnemryScript> ("EnemyCar").gameObject, 1, 0.5f);
		// Kinematic, so the physics neither moves it nor lands the car on it; touching it only
		// raises OnCollisionEnter2D.
		enemy.AddComponent<Rigidbody2D> ().isKinematic = true;
		player.EnemyCarObj = Engine.Prefab (enemy);
		player.SmokeObj = Engine.Prefab (With<SmokeScript> ("Smoke").gameObject);
		player.CloudObj = Engine.Prefab (Make ("cloud", 0, 0));
	}

	static void Main (string[] args) {
		// Taps are seconds, parsed with the invariant culture so "1.5" reads alike in any locale,
		// and sorted so the loop takes them from the front.
		var taps = args.Select (a => float.Parse (a, CultureInfo.InvariantCulture)).OrderBy (t => t).ToList ();
		// With no taps the run lasts 5 s, 250 frames at 0.02 s each.
		float end = taps.DefaultIfEmpty (0).Max () + 5;
		Register ();
		Engine.Load ("Splash");
		for (int frame = 1; Time.time < end; frame++) {
			// The 0.001 margin fires a tap at 1.3 s even if 65 × 0.02 comes out just under 1.3;
			// taps due in one frame set one flag and count as one.
			for (; taps.Count > 0 && taps[0] <= Time.time + 0.001f; taps.RemoveAt (0)) {
				Console.WriteLine ($"tap at {Time.time:0.00} s");
				Engine.Tap ();
			}
			Engine.Step ();
			if (frame % 25 == 0) {
				Console.WriteLine ($"{Time.time:0.00} s: {Status ()}");
			}
		}
		Console.WriteLine ("end: " + Status ());
		// Only roads with Info text set are listed; the Level text comes from the Info's sibling
		// under the same Road.
		foreach (var info in UnityEngine.Object.FindObjectsOfType<TextMesh> ().Where (t => t.gameObject.name == "Info" && t.text != "")) {
			Console.WriteLine ($"road {info.transform.parent.FindChild ("Level").GetComponent<TextMesh> ().text}: {info.text}");
		}
		// The file is written before End, so values scripts write in OnDestroy show in the listing
		// below but not in the file.
		PlayerPrefs.Save ();
		Engine.End ();
		foreach (string key in "BestScore PreviousScore AverageScore TotalScore GameNumber GameOverCount AdSwitch SessionStart".Split (' ')) {
			Console.WriteLine ($"{key} = {PlayerPrefs.GetString (key)}");
		}
	}

	static string Status () {
		var player = UnityEngine.Object.FindObjectOfType<PlayerScript> ();
		if (player == null) {
			// With no car, as during the splash, only the scene's name is shown.
			return Engine.scene;
		}
		Vector3 car = player.transform.position;
		return $"{player.GameState}, score {player.Score}, car ({car.x:0.00}, {car.y:0.00}), "
			+ $"vertical velocity {player.GetComponent<Rigidbody2D> ().velocity.y:0.00}, jumps {player.JumpCount}";
	}
}
