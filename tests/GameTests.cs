/*
 * Checks the game scene by playing it frame by frame: each test loads it through SceneTest, drives
 * it with Tap, Step and Engine.Play, and reads the car's PlayerScript, the prefabs' clones,
 * PlayerPrefs and the console log. The base constructor clears PlayerPrefs and starts a fresh log
 * for every test, so the PlayerPrefs a test sets before loading are what the scene reads. Each
 * frame is 0.02 s.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : SceneTest {
	[Fact]
	public void OnlyTheFirstGameOfASessionOpensWithAnInterstitial () {
		PlayerPrefs.SetString ("SessionStart", "True");
		Engine.Load ("GameScene");
		Engine.objects.Reverse (); // the car starts before the ads object
		Engine.Step ();
		// The dot stops at line ends, so the banner must be shown on the line right after the
		// interstitial.
		Assert.Matches ("Interstitial .* shown\n.*Banner .* shown", Log);
		Assert.Equal ("False", PlayerPrefs.GetString ("SessionStart"));
		Assert.NotEqual (default, Camera.main.backgroundColor);
		Assert.NotEmpty (Clones ("Smoke"));
		LoadGame ();
		// The log holds both loads; with SessionStart now "False" the second load adds no
		// interstitial.
		Assert.Single (Regex.Matches (Log, "Interstitial .* shown"));
	}

	[Fact]
	public void TapStartsTheGameAndRemovesTheHelp () {
		PlayerScript player = LoadGame ();
		Tap ();
		Assert.Equal ("InGame", player.GameState);
		Assert.Contains ("HelpScreen trigger HelpScreenShrink", Log);
		Assert.Contains ("Car plays play", Log);
		// Play rounds 0.48 s to 24 frames: the help text is still there, and it goes in the next
		// frame, 0.5 s after the tap.
		Engine.Play (0.48f);
		Assert.Contains (player.HelpTextObj, Engine.objects);
		Engine.Step ();
		Assert.DoesNotContain (player.HelpTextObj, Engine.objects);
		Assert.DoesNotContain (player.HelpScreen, Engine.objects);
		Assert.True (player.jumpflag);
	}

	[Fact]
	public void CarDrivesToEachEndAndTurns () {
		PlayerScript player = LoadGame ();
		Tap ();
		DrivesToEachEndAndTurns (player.transform, 1.22f, 1.22f);
	}

	/// <summary>In the given seconds, drives to x 3 and turns, then to x -3 and turns back.</summary>
	static void DrivesToEachEndAndTurns (Transform car, float right, float left) {
		Engine.Play (right);
		Assert.Equal ((3, Quaternion.Euler (new Vector3 (0, 180, 0))), (car.position.x, car.rotation));
		Engine.Play (left);
		Assert.Equal ((-3, Quaternion.Euler (new Vector3 (0, 0, 0))), (car.position.x, car.rotation));
	}

	[Fact]
	public void DoubleJumpReachesTheNextRoadAndAThirdTapWaitsForTheLanding () {
		PlayerScript player = LoadGame ();
		Tap ();
		// With no enemy cars no crash can end the jumps; Destroy removes them at the end of the
		// next frame.
		Clones ("EnemyCar").ToList ().ForEach (e => Object.Destroy (e));
		Engine.Play (0.3f);
		Tap ();
		Assert.Equal (4.5f, VerticalVelocity (player));
		Engine.Play (0.3f);
		Tap ();
		Assert.Equal (5.5f, VerticalVelocity (player));
		Tap ();
		// The third tap sets nothing: one more frame of gravity has taken 9.81 × 0.02 = 0.1962 off
		// the 5.5.
		Assert.True (VerticalVelocity (player) < 5.5f && !player.jumpflag);
		Engine.Play (1.5f);
		// Road 1 at y 0 has its top at 0, so the car's centre rests at half its 0.5 height.
		Assert.Equal (0.25f, player.transform.position.y);
		Assert.True (player.jumpflag);
	}

	[Fact]
	public void RoadsAreNumberedEveryTwoUnitsUpToTenAboveTheCarWithCloudsThreeToFourApart () {
		LoadGame ();
		Engine.Play (0.2f);
		GameObject[] roads = Clones ("Platform");
		// The car starts near -1.75, so roads reach y 8 and the last cloud at most 8.25, ten above
		// it.
		Assert.Equal (new[] { "1", "2", "3", "4", "5" }, roads.Select (r => Road (r, "Level")));
		Assert.Equal (new[] { 0f, 2, 4, 6, 8 }, roads.Select (r => r.transform.position.y));
		float[] clouds = Clones ("cloud").Select (c => c.transform.position.y).ToArray ();
		Assert.All (clouds.Zip (clouds.Skip (1), (a, b) => b - a), gap => Assert.InRange (gap, 2.9f, 4.1f));
		Assert.InRange (clouds.Last (), 4, 8.25f);
	}

	[Theory]
	[InlineData (1, 0, 0, "Highest Scored")]
	[InlineData (1, 1, 0, "Previous Score")]
	[InlineData (1, 1, 1, "Average Score")]
	public void RoadLabelsPreferAverageThenPreviousThenHighest (int best, int previous, int average, string label) {
		PlayerPrefs.SetInt ("BestScore", best);
		PlayerPrefs.SetInt ("PreviousScore", previous);
		PlayerPrefs.SetInt ("AverageScore", average);
		LoadGame ();
		Engine.Step ();
		// Only the first road carries a label; an average above zero wins, then a previous score,
		// else the best.
		Assert.Equal (new[] { label, "" }, Clones ("Platform").Select (r => Road (r, "Info")));
	}

	[Fact]
	public void EnemySpeedsAreNeverFiveNorThePreviousOne () {
		PlayerScript player = LoadGame ();
		var enemies = new List<EnemryScript> ();
		for (int i = 0; i < 40; i++) {
			// Lifting the car two more each frame makes new roads and their enemy cars appear;
			// Union keeps each car once, in the order first found.
			Lift (player, 2 * i);
			Engine.Step ();
			enemies = enemies.Union (Object.FindObjectsOfType<EnemryScript> ()).ToList ();
		}
		float[] speeds = enemies.Select (e => e.velocity).ToArray ();
		Assert.True (speeds.Length > 20);
		// Each two enemies made one after the other have speeds summing to 7.
		Assert.All (speeds.Zip (speeds.Skip (1)), pair => Assert.Equal (7, pair.First + pair.Second));
	}

	[Fact]
	public void CameraRisesToTwoAboveTheCarAndNeverDownWhileCloudsDrift () {
		PlayerScript player = LoadGame ();
		Engine.Play (0.2f);
		Transform cloud = Clones ("cloud").Last ().transform;
		float cloudY = cloud.position.y;
		Lift (player, 10);
		Engine.Play (3);
		// Lifted to 10, the camera settles at 12; lowering the car to 0 leaves it there.
		Assert.Equal (12, Camera.main.transform.position.y);
		Assert.True (cloud.position.y < cloudY - 1);
		Lift (player, 0);
		Engine.Play (1);
		Assert.Equal (12, Camera.main.transform.position.y);
	}

	[Fact]
	public void RoadsCarsAndCloudsFarBelowTheCarAreDestroyed () {
		PlayerScript player = LoadGame ();
		Engine.Play (0.2f);
		var below = Clones ("Platform").Concat (Clones ("EnemyCar")).Concat (Clones ("cloud")).ToList ();
		Lift (player, 30);
		Engine.Play (1);
		Assert.Empty (below.Intersect (Engine.objects));
		Assert.Contains (Clones ("Platform"), r => r.transform.position.y == 20);
	}

	[Fact]
	public void SmokePuffsRiseAndGoAfterAFifthOfASecond () {
		LoadGame ();
		Transform puff = Clones ("Smoke").Single ().transform;
		float y = puff.position.y;
		Engine.Step ();
		Assert.True (puff.position.y > y);
		Engine.Play (0.2f);
		Assert.DoesNotContain (puff.gameObject, Engine.objects);
		Assert.InRange (Clones ("Smoke").Length, 2, 3);
	}

	[Fact]
	public void EnemyCarDrivesToEachEndAndTurns () {
		PlayerScript player = LoadGame ();
		// Placed at y 20, out of the car's way, with a default rotation that the first turn
		// replaces.
		var enemy = ((GameObject)Object.Instantiate (player.EnemyCarObj, new Vector2 (0, 20), default)).GetComponent<EnemryScript> ();
		enemy.velocity = 4;
		DrivesToEachEndAndTurns (enemy.transform, 0.76f, 1.52f);
	}

	[Fact]
	public void AdsLoadWithTheTestDeviceAndTheInterstitialGoesWithTheScene () {
		LoadGame ();
		Assert.Matches ("Interstitial .* loaded, test device TEST-DEVICE-ID\n.*Banner .* loaded, test device TEST-DEVICE-ID", Log);
		Engine.End ();
		// Ending the scene sends OnDestroy, which destroys the interstitial and then the banner.
		Assert.Matches ("Interstitial .* destroyed\nBanner .* destroyed", Log);
	}

	[Fact]
	public void LandingOnARoadScoresItsNumber () {
		PlayerScript player = LoadGame ();
		Tap ();
		Clones ("EnemyCar").ToList ().ForEach (e => Object.Destroy (e));
		for (int road = 1; road <= 2; road++) {
			Engine.Play (0.3f);
			Tap ();
			Engine.Play (0.3f);
			Tap ();
			Engine.Play (1.5f);
			Assert.Equal ((road, road.ToString ()), (player.Score, player.ScoreObj.GetComponent<TextMesh> ().text));
		}
		Assert.Equal (2, Regex.Matches (Log, "Car plays success").Count);
	}

	[Fact]
	public void CrashEndsTheGameAndShowsTheScoreAndTheBest () {
		PlayerPrefs.SetInt ("BestScore", 9);
		PlayerScript player = LoadGame ();
		Tap ();
		// The enemy car appears on the car, so their boxes overlap in the next frame and
		// OnCollisionEnter2D ends the game.
		Crash (player);
		Assert.Equal ("GameOver", player.GameState);
		Assert.Contains ("Car plays crash", Log);
		Assert.False (player.ScoreObj.GetComponent<Renderer> ().enabled);
		Assert.True (player.GameOverStuff.activeSelf);
		Assert.Equal ("0 9", player.GameOverScore.GetComponent<Text> ().text + " " + player.GameOverHighScore.GetComponent<Text> ().text);
	}

	[Theory]
	[InlineData (5, 4, 7, 6)]
	[InlineData (9, 0, 9, 1)]
	public void GameOverTapSavesTheStatsWithTheAverageOfEarlierGames (int best, int games, int newBest, int average) {
		PlayerPrefs.SetInt ("BestScore", best);
		PlayerPrefs.SetInt ("AverageScore", 1);
		PlayerPrefs.SetInt ("TotalScore", 25);
		PlayerPrefs.SetInt ("GameNumber", games);
		PlayerScript player = LoadGame ();
		Tap ();
		player.Score = 7;
		Crash (player);
		Tap ();
		Tap ();
		string[] keys = { "BestScore", "PreviousScore", "AverageScore", "TotalScore", "GameNumber" };
		Assert.Equal (new[] { newBest, 7, average, 32, games + 1 }, keys.Select (PlayerPrefs.GetInt));
	}

	[Fact]
	public void EverySecondGameOverShowsAnAdGoogleThenChartboost () {
		var ads = new List<string> ();
		for (int game = 0; game < 4; game++) {
			PlayerScript player = LoadGame ();
			Tap ();
			int before = Log.Length;
			Crash (player);
			// Only this game's output is searched; with no ad the failed match's group gives an
			// empty string.
			ads.Add (Regex.Match (Log.Substring (before), "(Interstitial|Chartboost) .*shown").Groups[1].Value);
		}
		Assert.Equal (new[] { "", "Interstitial", "", "Chartboost" }, ads);
		Assert.True (Object.FindObjectOfType<AdsScript> ().IsChartboostShown ());
	}
}
