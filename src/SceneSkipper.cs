/*
 * Loads DrLeeScene after three seconds of scaled time since this object started.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneSkipper : MonoBehaviour {
	private float startTime;

    void Start() {
        startTime = Time.time;
    }

    void Update() {
        if (Time.time - startTime > 3f) {
            SceneManager.LoadScene("DrLeeScene");
        }
    }
}
