using UnityEngine;

public class EnemryScript : MonoBehaviour {
	public float velocity;
	bool movingRight = true;

	// Update is called once per frame
	void Update () {
		// Drives along its road between x -3 and 3, turning at each end as the player's car does.
		if (movingRight) {
			transform.position = Vector2.MoveTowards (transform.position, new Vector2 (3, transform.position.y), Time.deltaTime * velocity);
		} else {
			transform.position = Vector2.MoveTowards (transform.position, new Vector2 (-3, transform.position.y), Time.deltaTime * velocity);
		}
		if (transform.position.x == 3) {
			transform.rotation = Quaternion.Euler (new Vector2 (0, 180));
			movingRight = false;
		} else if (transform.position.x == -3) {
			movingRight = true;
			transform.rotation = Quaternion.Euler (new Vector2 (0, 0));
		}
	}
}
