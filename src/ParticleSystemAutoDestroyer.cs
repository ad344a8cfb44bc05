/*
 * Destroys the object once its particle system and children have no live particles.
 */
using UnityEngine;

public class ParticleSystemAutoDestroyer : MonoBehaviour {
	private ParticleSystem ps;

	void Start() {
        ps = GetComponent<ParticleSystem>();
    }

    void Update() {
        if(!ps.IsAlive()) {
            Destroy(gameObject);
        }
    }
}
