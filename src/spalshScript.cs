/*
 * Flags a new session for PlayerScript, then loads GameScene after two seconds.
 */
using UnityEngine;

public class spalshScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		PlayerPrefs.SetString ("SessionStart", "True");
		Invoke ("changeScene", 2f);
	}
	void changeScene()
	{
		Application.LoadLevel ("GameScene");
	}
}
