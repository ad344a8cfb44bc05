/*
 * Drifts the object right at 10 units per second while its fall speed eases linearly to zero.
 */
using UnityEngine;

public class BasicFallController : MonoBehaviour {
	private float currentYVelocity;
	public float startYVelocity = 10;
	public float YvelocityDecay = 5;

	// Start is called before the first frame update
	void Start(){
		currentYVelocity = startYVelocity;
	}

	// Update is called once per frame
	void Update() {
		transform.position += (currentYVelocity * Vector3.down + 10 * Vector3.right) * Time.deltaTime;

		// E.g. start 10, decay 5: falling stops after two seconds.
		currentYVelocity = Mathf.MoveTowards(currentYVelocity, 0f, YvelocityDecay * Time.deltaTime);
	}

}
