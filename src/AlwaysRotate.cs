/*
 * Spins the object about z by a fixed step each frame, zeroing any x and y tilt.
 */
using UnityEngine;

public class AlwaysRotate : MonoBehaviour {
    private float RotateByAngle;
    public float vSpeed = 5f;
    // Start is called before the first frame update
    void Start() {
        // Uses only the first frame's delta time, so the step never changes.
        RotateByAngle = - Time.deltaTime * vSpeed;
    }

    // Update is called once per frame
    void Update() {
        Vector3 newRotation = transform.rotation.eulerAngles;
        newRotation.x = 0;
        newRotation.y = 0;

        newRotation.z += RotateByAngle;
        transform.rotation = Quaternion.Euler(newRotation);
    }
}
