using UnityEngine;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class SplashTests {
	[Fact]
	public void MarksTheSessionAndLoadsTheGameSceneAfterTwoSeconds () {
		PlayerPrefs.DeleteAll ();
		Engine.Register ("Splash", () => new GameObject ("Splash").AddComponent<spalshScript> ());
		Engine.Register ("GameScene", () => { });
		Engine.Load ("Splash");
		Engine.Play (2);
		Assert.Equal ("True", PlayerPrefs.GetString ("SessionStart"));
		Assert.Equal ("Splash", Engine.scene);
		Engine.Step ();
		Assert.Equal ("GameScene", Engine.scene);
	}
}
