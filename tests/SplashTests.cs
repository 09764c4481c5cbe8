using UnityEngine;
using Xunit;

// The engine stand-in is static, so the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class SplashTests : SceneTest {
	[Fact]
	public void MarksTheSessionAndLoadsTheGameSceneAfterTwoSeconds () {
		Engine.Load ("Splash");
		Engine.Play (2);
		Assert.Equal ("True", PlayerPrefs.GetString ("SessionStart"));
		Assert.Equal ("Splash", Engine.scene);
		Engine.Step ();
		Assert.Equal ("GameScene", Engine.scene);
	}
}
