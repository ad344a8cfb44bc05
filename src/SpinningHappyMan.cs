/*
 * Moves and spins the object each frame, pulling its velocity down by 9 units per second squared.
 */
using UnityEngine;

public class SpinningHappyMan : MonoBehaviour
{
	public Vector3 velocity;
	public float angularVelocity;

    // Update is called once per frame
    void Update()
    {
		transform.position += velocity * Time.deltaTime;
		transform.Rotate(Vector3.forward, angularVelocity * Time.deltaTime);
		velocity += Vector3.down * 9 * Time.deltaTime;
    }
}
