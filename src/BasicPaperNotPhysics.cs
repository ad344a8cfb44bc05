/*
 * Moves the object from startPoint to endPoint over one second, then destroys it.
 */
using UnityEngine;

public class BasicPaperNotPhysics : MonoBehaviour {
	public Vector3 startPoint;
	public Vector3 endPoint;
	private float startTime;

	void OnValidate() {
		Debug.DrawLine(startPoint, endPoint);
	}

	// Start is called before the first frame update
	void Start() {
		startTime = Time.time;
	}

	// Update is called once per frame
	void Update() {
		// Elapsed seconds are the lerp fraction; Lerp clamps above one.
		transform.position = Vector3.Lerp(startPoint, endPoint, Time.time - startTime);
		
		if (Time.time - startTime > 1f) {
			Destroy(gameObject);
		}
	}
}
