/*
 * Drives the player's 2D rigidbody every frame. Velocity eases toward baseVelocity plus scaled
 * gravity. A left click, while the sibling Player has energy, spends one unit to dash toward the
 * cursor. Spin then decays toward a minimum rate without changing its sign. Awake caches rb2d
 * before calling ChangeAngularVelocity, so the starting spin can be set.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
	[HideInInspector]
	public Rigidbody2D rb2d;
	private Animator animator;

	private Player player;

	public Vector3 gravity;

	public float controlMagnitude;
	public float gravityModifier;
	public float dampingMagnitudePerSecond;
	public float maxAngularVelocity;
	public float minAngularVelocity;

	public Vector3 baseVelocity = new Vector3();

	public float dashMagnitude = 5.0f;

	private float animationSpeed = 1;


	private void Awake()
	{
		rb2d = GetComponent<Rigidbody2D>();
		animator = GetComponent<Animator>();
		ChangeAngularVelocity();
		player = GetComponent<Player>();
	}

	public void ChangeAngularVelocity()
	{
		// pick a spin direction with a 50/50 chance
		if (Random.Range(0.0f, 1.0f) > 0.5f)
		{
			rb2d.angularVelocity = maxAngularVelocity;
		}
		else
		{
			rb2d.angularVelocity = -maxAngularVelocity;
		}
	}

	// Update is called once per frame
	private void Update()
	{
		Vector2 velocity = rb2d.velocity;

		Vector2 target = baseVelocity + (gravityModifier * gravity);

		// make it close to the target
		Vector3 playerToCursor = (CameraRig.instance.GetWorldCursorPosition() - transform.position).normalized;
		// Velocity changes by at most dampingMagnitudePerSecond times deltaTime per frame, so it
		// converges on target gradually instead of snapping to it.
		velocity = Vector3.MoveTowards(velocity, target, dampingMagnitudePerSecond * Time.deltaTime);

		if (Input.GetMouseButtonDown(0) && player.energy > 0)
		{
			velocity = 0.5f * velocity;
			// The dash halves the current velocity, then adds dashMagnitude along the unit vector
			// toward the cursor.
			velocity = velocity + (Vector2)playerToCursor * dashMagnitude;

			animationSpeed = 4;

			ChangeAngularVelocity();
			player.energy--;
		}

		// Dividing Abs by the value gives its sign, so the target keeps the spin direction. For
		// example, -300 with a minimum of 90 heads toward -90, changing by at most 1200 per
		// second.
		rb2d.angularVelocity = Mathf.MoveTowards(rb2d.angularVelocity, minAngularVelocity * Mathf.Abs(rb2d.angularVelocity) / rb2d.angularVelocity, 1200 * Time.deltaTime);

		rb2d.velocity = velocity;

		// Eases toward speed/10, so a speed of 20 aims at 2, moving 3 per second.
		animationSpeed = Mathf.MoveTowards(animationSpeed, velocity.magnitude / 10, 3 * Time.deltaTime);
		animationSpeed = Mathf.Clamp(animationSpeed, 0, 4);
		animator.SetFloat("Speed", animationSpeed);
	}

}
