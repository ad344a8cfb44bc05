/*
 * Moves the object along its own up direction at 45 units per second.
 */
using UnityEngine;

public class FloatUp : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        transform.position += transform.up * 45f * Time.deltaTime;
    }
}
