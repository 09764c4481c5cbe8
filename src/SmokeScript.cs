using UnityEngine;

public class SmokeScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// It lives for 0.2 s at 2 units/s, so it rises about 0.4.
		Destroy (gameObject,0.2f);
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		Vector3 pos=gameObject.transform.position;
		gameObject.transform.position = Vector3.MoveTowards (pos, new Vector3 (pos.x,pos.y+3,pos.z), Time.deltaTime * 2);
	}
}
