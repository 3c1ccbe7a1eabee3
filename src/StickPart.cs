/*
 * Reacts to collisions on one body part of a stick figure. A "spike" plays a sound, spawns Blood
 * and asks the controller to break this part off. A "Danger" object knocks the part and kills the
 * figure. A "Coins" trigger adds to the RunManager totals, and a "Glass" trigger is swapped for
 * RunManager's glass prefab. The collider is enabled only when controller.MainPlayer is set.
 */
using UnityEngine;

public class StickPart : MonoBehaviour
{
	public float Explosion = 5f;

	public StickManController controller;

	public AudioClip[] Sounds;

	AudioSource ASource;

	public GameObject Blood;

	// Use this for initialization
	void Start ()
	{
		ASource = GetComponent<AudioSource> ();
		GetComponent<Collider2D> ().enabled = controller.MainPlayer;
	}

	void OnCollisionEnter2D (Collision2D coll)
	{
		if (coll.gameObject.tag == "spike") {
			// The int Random.Range excludes its maximum, so this picks from index 4 to the last
			// clip, and Sounds needs at least five clips.
			ASource.clip = Sounds [Random.Range (4, Sounds.Length)];
			ASource.Play ();


			Instantiate (Blood, coll.transform.position, coll.transform.rotation);

			controller.Break (gameObject, transform.position - coll.transform.position);

		}

		if (coll.gameObject.tag == "Danger") {
			// Picks index 0, 1 or 2, because 3 is excluded; index 3 is the coin sound.
			ASource.clip = Sounds [Random.Range (0, 3)];
			ASource.Play ();

			// The knock is the offset from the hazard, with each axis clamped to [-2, 2]. For
			// example, (5, -0.5) becomes (2, -0.5).
			float X = transform.position.x - coll.transform.position.x;
			float Y = transform.position.y - coll.transform.position.y;

			if (Mathf.Abs (X) > 2) {
				if (X < 0)
					X = -2;
				else
					X = 2;
			}

			if (Mathf.Abs (Y) > 2) {
				if (Y < 0)
					Y = -2;
				else
					Y = 2;
			}


			controller.Hit (gameObject, new Vector2 (X, Y));

			controller.Die ();
		}
	}

	void OnTriggerEnter2D (Collider2D coll)
	{
		if (coll.gameObject.tag == "Coins") {
			ASource.clip = Sounds [3];
			ASource.Play ();

			Destroy (coll.gameObject);

			// The coin's value is scaled by RunManager.CoinMultiplier, and ServerCoins gets seven
			// times that amount. Destroy waits until the end of the frame, so GetComponent still
			// works here.
			RunManager.Coins += coll.gameObject.GetComponent<Coin> ().CoinMultiplier * RunManager.CoinMultiplier;
			RunManager.ServerCoins += (coll.gameObject.GetComponent<Coin> ().CoinMultiplier * 7) * RunManager.CoinMultiplier;
		}

		if (coll.gameObject.tag == "Glass") {

			Destroy (coll.gameObject);

			Instantiate (RunManager.instance.GlassPrefab, coll.transform.position, RunManager.instance.GlassPrefab.transform.rotation);
		}
	}

}
