using UnityEngine;
using UnityEngine.SceneManagement;

public class Player : MonoBehaviour
{
	[HideInInspector]
	public PlayerMovement movement = null;

	public LayerMask whatIsGround = default;

	public LayerMask whatIsCameraBoundary = default;

	public int health = default;

	public int energy = default;

	public int maxEnergy = default;

	public static int lastKnownHealth;

	// defines how much invulnerability time to enforce on taking a hit
	// this prevents the player from flickering to death in one place
	public float invulnerabilityTime = 0.5f;

	// while this number is above zero, the player is invulnerable
	private float currentInvulnerabilityTime;

	private static Player _instance;

	private bool isCollidingWithCameraBoundary
	{
		get
		{
			return Physics2D.OverlapCircle(transform.position, 0.5f, whatIsCameraBoundary);
		}
	}

	public bool isInvulnerable
	{
		get
		{
			return currentInvulnerabilityTime != 0;
		}
	}

	public static Player instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<Player>();
			}
			return _instance;
		}
	}

	private void Start()
	{
		// get a reference to our movement component
		movement = GetComponent<PlayerMovement>();
	}

	public void Damage(int amount)
	{
		currentInvulnerabilityTime = invulnerabilityTime;

		EffectManager.instance.InstantiateDamage(transform.position, amount);

		// decrement our health
		health -= amount;
		if (health < 0)
		{
			// cap the health at zero
			health = 0;
		}

		// make the player spin in a new direction
		movement.ChangeAngularVelocity();

		EffectManager.instance.Play("Tear");
	}

	private void Update()
	{
		// go down towards zero
		currentInvulnerabilityTime = Mathf.MoveTowards(currentInvulnerabilityTime, 0, Time.deltaTime);
		energy = Mathf.Clamp(energy, 0, maxEnergy);

		// store this number for other components to base off of
		lastKnownHealth = health;
	}

	private void FixedUpdate()
	{
		float distanceToGround = GetDistanceToGround();
		if (distanceToGround < 1.0f)
		{
			Vector2 velocity = movement.rb2d.velocity;
			velocity.y = 5; // jump up off the ground
			velocity.x = 0.5f * velocity.x; // make your velocity a little slower foward
			movement.rb2d.velocity = velocity;

			if (!isInvulnerable)
			{
				Damage(2);
			}
		}

		if (isCollidingWithCameraBoundary)
		{
			Vector2 velocity = movement.rb2d.velocity;
			velocity.x = 0.5f * velocity.x;
			movement.rb2d.velocity = (CameraRig.instance.transform.position - transform.position).normalized * movement.dashMagnitude;

			if (!isInvulnerable)
			{
				Damage(1);
			}
		}
	}

	public float GetDistanceToGround()
	{
		RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector2.down, 100, whatIsGround);
		return hit.collider ? hit.distance : float.PositiveInfinity;
	}
}
