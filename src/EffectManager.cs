/*
 * Lazily found scene singleton that spawns damage particle prefabs and plays sounds from named
 * child objects.
 */
using UnityEngine;

public class EffectManager : MonoBehaviour {
	private static EffectManager _instance;
	public GameObject particleDamage;

	public static EffectManager instance {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType<EffectManager>();

            return _instance;
        }
	}

	public void InstantiateDamage(Vector3 position, int amount) {
        for (int i = 0; i < amount; i++) {
            Instantiate(particleDamage, position, Quaternion.identity);
        }
    }

    public void Play(string clipName) {
        // clipName must name a direct child holding an AudioSource; Find returns null otherwise.
        transform.Find(clipName).GetComponent<AudioSource>().Play();
    }
}
