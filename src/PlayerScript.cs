/*
 * Runs a vertical endless game: the player car slides between x=-3 and x=3 while taps make it jump
 * to higher roads. GameState moves from "GameStart" to "InGame" on the first tap, and to
 * "GameOver" when an enemy car is hit. Each frame, roads with enemy cars and clouds are spawned up
 * to 10 units above the player and tracked in Objs, which is trimmed of objects 10 units below.
 * The score is the number printed on the last road landed on, and at game over ads are shown and
 * lifetime stats are written to PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using ChartboostSDK;
public class PlayerScript : MonoBehaviour {
	public GameObject PlatformClone;
	public GameObject EnemyCarObj;
	public GameObject SmokeObj;
	public GameObject Exhaust;
	public GameObject CloudObj;
	public GameObject HelpTextObj;
	public GameObject HelpScreen;
	public GameObject GameOverScore;
	public GameObject GameOverHighScore;
	public GameObject GameOverStuff;
	public GameObject ScoreObj;
	public GameObject adsObj;
	/// <summary>
	/// Set after the game-over ad logic runs, so that logic runs once per game over rather than
	/// every frame.
	/// </summary>
	bool adflag;
	/// <summary>
	/// Lets only the first tap after game over write stats.
	/// </summary>
	bool statsSaved;
	public AudioClip Jump;
	public AudioClip Crash;
	public AudioClip Success;
	public AudioClip play;
	/// <summary>
	/// Spawned roads, enemies and clouds, used for cloud drifting and for culling.
	/// </summary>
	List<GameObject> Objs;
	public int Score;
	/// <summary>
	/// Count of roads spawned so far; each new road is labeled with it.
	/// </summary>
	public int PlatformNumber;

	bool movingRight;
	public bool jumpflag;
	public bool jump2Flag;
	/// <summary>
	/// Jumps made since jumping was last re-enabled; 0 or 1 during play, since 2 is reset at once.
	/// </summary>
	public int JumpCount;
	public string GameState="GameStart";
	
	/// <summary>
	/// Horizontal player speed in units per second, also the one speed enemies never get.
	/// </summary>
	float velocity=5;
	/// <summary>
	/// Y at which the next road will be spawned; CloudY does the same for clouds.
	/// </summary>
	float PlatformY;
	float CloudY;
	int PreviousEnemySpeed;
	int groundedCount;


	float lastY;

	int temp;
	// Use this for initialization
	void Start () 
	{
		
		// The splash scene sets this flag to "True", and it is cleared here, so only the first
		// game of a launch opens with an interstitial.
		if (PlayerPrefs.GetString("SessionStart") == "True") {
			adsObj.GetComponent<AdsScript>().showinterstitial();
			PlayerPrefs.SetString("SessionStart","False");
		}
		adsObj.GetComponent<AdsScript>().showBanner();
		JumpCount=0;
		jump2Flag=false;
		GameOverStuff.SetActive (false);
		GameState = "GameStart";
		PlatformNumber=0;
		Score = 0;
		Objs = new List<GameObject> ();
		CloudY = 0;
		PlatformY = 0;
		movingRight = true;
		// Both calls start loops that reschedule themselves with Invoke for the life of the
		// object.
		emitSmoke ();
		CheckGrounded ();
		adflag=false;
		// Integer Random.Range excludes the upper bound, so i is 1 to 4 and picks one of four
		// background colors.
		int i=Random.Range(1,5);
		print (i);
		if (i == 1) {
			Camera.main.backgroundColor=new Color(0.7764706f, 0.5490196f, 0.9529412f, 0.01960784f);
		} else if (i == 2) {
			Camera.main.backgroundColor=new Color(0.9803922f, 0.7058824f, 0.1254902f, 0.01960784f);
		} else if (i == 3) {
			Camera.main.backgroundColor=new Color(0.4901961f, 0.9490196f, 0.6784314f, 0.01960784f);
		} else if (i == 4) {
			Camera.main.backgroundColor=new Color(0.1450981f, 0.9098039f, 1f, 0.01960784f);
		} else {
			print ("last color");
			Camera.main.backgroundColor=new Color(0.7764706f, 0.5490196f, 0.9529412f, 0.01960784f);
		}
	}
	/// <summary>
	/// Counts checks in which y has not changed; after 5 such checks in a row (over 4) the car
	/// counts as resting on a road and gets its jumps back.
	/// </summary>
	void CheckGrounded()
	{
		if (transform.position.y == lastY) {
			groundedCount++;
			if(groundedCount>4)
			{
				jumpflag=true;
				groundedCount=0;
				JumpCount=0;
			}
		}
		else
		{
			lastY = transform.position.y;
			groundedCount=0;
		}
		// Runs again every 0.01 seconds, independent of GameState.
		Invoke ("CheckGrounded", 0.01f);


	}
	
	/// <summary>
	/// Spawns a smoke puff at the exhaust every 0.1 seconds.
	/// </summary>
	void emitSmoke()
	{
		Instantiate (SmokeObj, Exhaust.transform.position, Quaternion.Euler (new Vector2 (0, 0)));
		Invoke ("emitSmoke", 0.1f);
	}
	void OnCollisionEnter2D(Collision2D other)
	{
		if (other.gameObject.GetComponent<EnemryScript> () != null) {
			GameState = "GameOver";
			CrashSound ();
		} else if (other.gameObject.name == "Road") {
			// The score is the road's printed number, not a running count, so landing on road 7
			// gives 7 however it was reached.
			Score = int.Parse (other.transform.FindChild ("Level").GetComponent<TextMesh> ().text);
			ScoreObj.GetComponent<TextMesh> ().text = Score.ToString ();
			SuccessSound ();
		}
	}
	// Update is called once per frame
	void Update ()
	{
		// Spawning runs in every state, so roads exist above the player before play starts.
		GenerateCloudsAndEnemies ();
		if (GameState == "InGame") 
		{
			
			MovePlayerCar ();
		}
		if (GameState == "GameStart") 
		{
			
			if(Input.GetMouseButtonDown(0))
			{
				Destroy(HelpTextObj,0.5f);
				Destroy(HelpScreen,0.5f);
				GameState="InGame";
				// Jumping is enabled 0.2 seconds later; the state change above keeps this same tap
				// out of the InGame branch this frame.
				Invoke("EnableJumping",0.2f);
				HelpScreen.GetComponent<Animator>().SetTrigger("HelpScreenShrink");
			GetComponent<AudioSource>().PlayOneShot(play);
			}
			
		}
		else if(GameState == "InGame")
		{
			// After the second jump, jumps stay off until CheckGrounded sees the car resting
			// again.
			if(JumpCount>1)
			{
				JumpCount=0;
				jumpflag=false;
			}
			if(Input.GetMouseButtonDown(0)&&jumpflag)
			{
				if(JumpCount<2)
				{
					// The first jump sets upward speed 4.5 and the second 5.5, keeping horizontal
					// speed.
					if(JumpCount==0)
					{
						GetComponent<Rigidbody2D>().velocity=new Vector2(GetComponent<Rigidbody2D>().velocity.x,4.5f);
					}
					else
					{
						GetComponent<Rigidbody2D>().velocity=new Vector2(GetComponent<Rigidbody2D>().velocity.x,5.5f);
					}
					JumpSound();
					JumpCount++;
				}
				else
				{
					jumpflag=false;
					JumpCount=0;
				}
			}//for double jump

		}
		else if(GameState == "GameOver")
		{
			if(adflag==false)
			{
				PlayerPrefs.SetInt("GameOverCount",PlayerPrefs.GetInt("GameOverCount")+1);
				// GameOverCount persists across games: 0 becomes 1 with no ad, 1 becomes 2 and an
				// ad is shown and the count reset, so every second game over shows one. AdSwitch
				// alternates the two ad calls.
				if(PlayerPrefs.GetInt("GameOverCount")>1)
				{
					if(PlayerPrefs.GetInt("AdSwitch")==1)
					{
						adsObj.GetComponent<AdsScript>().showChartboostInterstitial();
						PlayerPrefs.SetInt("AdSwitch",0);
					}
					else
					{
						PlayerPrefs.SetInt("AdSwitch",1);
						adsObj.GetComponent<AdsScript>().showinterstitial();
					}
					PlayerPrefs.SetInt("GameOverCount",0);
				}
				adflag=true;
			}
			ShowGameOverStuff();
			if(Input.GetMouseButtonDown(0)&&!statsSaved)
			{
				statsSaved=true;
				if(Score>PlayerPrefs.GetInt("BestScore"))
				{
					PlayerPrefs.SetInt("BestScore",Score);
				}
				PlayerPrefs.SetInt("PreviousScore",Score);
				// The average uses totals from games before this one and integer division: a
				// TotalScore of 31 over GameNumber 3 stores 10. The guard skips the division when
				// no game has been counted.
				if (PlayerPrefs.GetInt ("GameNumber") > 0) {
					PlayerPrefs.SetInt ("AverageScore", (PlayerPrefs.GetInt ("TotalScore") / PlayerPrefs.GetInt ("GameNumber")));
				}
				PlayerPrefs.SetInt("TotalScore",PlayerPrefs.GetInt("TotalScore")+Score);
				PlayerPrefs.SetInt("GameNumber",PlayerPrefs.GetInt("GameNumber")+1);
			}
		}
		MoveCamera ();
		cleanObjectsList ();
	}
	void ShowGameOverStuff()
	{
		print ("game over shown");
		ScoreObj.transform.GetComponent<Renderer>().enabled=false;
		GameOverScore.GetComponent<UnityEngine.UI.Text> ().text = Score.ToString();
		GameOverHighScore.GetComponent<UnityEngine.UI.Text> ().text = PlayerPrefs.GetInt("BestScore").ToString();
		GameOverStuff.SetActive (true);
	}
	void EnableJumping()
	{
		jumpflag = true;
	}
	public void JumpSound()
	{
		GetComponent<AudioSource>().PlayOneShot(Jump);
	}
	public void CrashSound()
	{
		GetComponent<AudioSource>().PlayOneShot(Crash);
	}
	public void SuccessSound()
	{
		if (GameState == "InGame") {
			GetComponent<AudioSource>().PlayOneShot(Success);
		}
	}
	void GenerateCloudsAndEnemies()
	{
		GameObject newObj;
		// Keeps roads spawned up to 10 units above the player, 2 units apart, each at x=0.
		if (transform.position.y + 10 > PlatformY) 
		{
			
			Quaternion rot=Quaternion.Euler(new Vector2(0,0));
			PlatformNumber++;
			

			newObj=(GameObject)Instantiate(PlatformClone, new Vector3 (0, PlatformY, -1), rot);
			newObj.transform.FindChild("Road").transform.FindChild("Level").gameObject.GetComponent<TextMesh>().text=PlatformNumber.ToString();
			newObj.transform.FindChild("Road").transform.FindChild("Info").gameObject.GetComponent<TextMesh>().text=string.Empty;

			// These checks run in order, so if one number matches several stats the last label
			// wins (Average over Previous over Highest).
			if(PlatformNumber==PlayerPrefs.GetInt("BestScore"))
			{
				newObj.transform.FindChild("Road").transform.FindChild("Info").gameObject.GetComponent<TextMesh>().text="Highest Scored";

			}
			if(PlatformNumber==PlayerPrefs.GetInt("PreviousScore"))
			{
				newObj.transform.FindChild("Road").transform.FindChild("Info").gameObject.GetComponent<TextMesh>().text="Previous Score";

			}
			if(PlatformNumber==PlayerPrefs.GetInt("AverageScore"))
			{
				newObj.transform.FindChild("Road").transform.FindChild("Info").gameObject.GetComponent<TextMesh>().text="Average Score";
			}
			
			Objs.Add(newObj);

			int enemyRoll =0;
			int enemySpeed=3;

			// enemyRoll starts equal to temp's default 0, so at least one draw from 0 to 3 is
			// made. A roll of 1 leaves the road without an enemy.
			while(enemyRoll==temp)
			{
				enemyRoll = Random.Range (0,4);
			}
			if(enemyRoll!=1)
			{
				newObj = (GameObject)Instantiate (EnemyCarObj, new Vector2 (0, PlatformY + 0.25f), rot);
				// With velocity 5, speeds are only 3 or 4 and must differ from the last one, so
				// they alternate. The first enemy keeps 3 because PreviousEnemySpeed starts at 0,
				// the next gets 4, then 3.
				while(enemySpeed==PreviousEnemySpeed||enemySpeed==velocity)
				{
					enemySpeed = Random.Range (3, 6);
				}
				PreviousEnemySpeed=enemySpeed;
				newObj.GetComponent<EnemryScript> ().velocity = enemySpeed;
				Objs.Add (newObj);
			}


			PlatformY += 2;

		}
		if (transform.position.y + 10 > CloudY) {
			// Clouds get an integer x from -3 to 2, sit far back at z=16, and are spaced 3 or 4
			// units apart.
			newObj=(GameObject)Instantiate(CloudObj, new Vector3 (Random.Range (-3, 3),CloudY,16), transform.rotation);
			Objs.Add(newObj);
			CloudY += Random.Range (3, 5);
		}
	}
	void MovePlayerCar()
	{
		if (movingRight) {
			gameObject.transform.position = Vector2.MoveTowards (transform.position, new Vector2 (3, gameObject.transform.position.y), Time.deltaTime * velocity);
		} else {
				gameObject.transform.position = Vector2.MoveTowards (transform.position, new Vector2 (-3, gameObject.transform.position.y), Time.deltaTime * velocity);
		}
			// MoveTowards lands exactly on the target, so exact comparison detects the edge; the
			// car then turns 180 degrees and reverses.
			if (transform.position.x == 3) {
			transform.rotation=Quaternion.Euler(new Vector2(0,180));
				movingRight = false;
		}
		else if (transform.position.x == -3) {
				movingRight = true;
						transform.rotation=Quaternion.Euler(new Vector2(0,0));
		}
	}
	void MoveCamera()
	{
		Vector3 camPos=Camera.main.transform.position;
		// The camera only moves up, easing toward 2 units above the player at 5 units per second.
		// Clouds drift down only while it is catching up.
		if (camPos.y < (transform.position.y + 2)) {
			Camera.main.transform.position = Vector3.MoveTowards (camPos, new Vector3 (0, (transform.position.y + 2), camPos.z), Time.deltaTime * 5);
			MoveUpClouds();

		}
	}
	void MoveUpClouds()
	{
		for (int i=0; i<Objs.Count; i++) {
			print ("detecting Clouds");
				GameObject tempObjs = Objs [i];
				// Clouds are recognized by the name Unity gives a clone of the cloud prefab.
				if (tempObjs.name == "cloud(Clone)") {
					print ("moving clouds");
						tempObjs.transform.position = Vector3.MoveTowards (tempObjs.transform.position, new Vector3 (tempObjs.transform.position.x, tempObjs.transform.position.y - 0.5f, tempObjs.transform.position.z), Time.deltaTime * 0.5f);
				}
		}
	}
	void cleanObjectsList()
	{
		// Removes at most one null entry per frame.
		if (Objs.Contains (null)) {
			Objs.Remove (null);
		}
		for (int i=0; i<Objs.Count; i++) {
			GameObject tempObjs=Objs[i];
			// Objects more than 10 units below the player are dropped from the list and destroyed.
			if (tempObjs.transform.position.y<(transform.position.y-10))
			{
				print(Objs[i].name);
				Objs.Remove(tempObjs);
				Destroy(tempObjs);
			}
		}
	}
}
