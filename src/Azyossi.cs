/*
 * Damages the player by one on the first trigger contact; later contacts do nothing.
 */
using UnityEngine;

public class Azyossi : MonoBehaviour {
	private bool didHit;

	void OnTriggerEnter2D(Collider2D other) {
		if (!didHit && other.gameObject.layer == (int) Layer.PLAYER) {
			didHit = true;
			other.GetComponent<Player>().Damage(1);
		}
	}

}
