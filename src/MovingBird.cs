/*
 * Once the player is within boundary units on x, flies the bird left in a sine wave, hurts the
 * player once on contact and destroys it far behind.
 */
using UnityEngine;

public class MovingBird : MonoBehaviour {

    public float moveSpeed;
    public float boundary;
    public float frequency;
    public float magnitude;

    private float distance;
    private float currentTime;
    private bool actionComplete;
    private Vector3 pos;
    private Animator animator;
    private bool didHit;
    
    void Start() {
        pos = transform.position;
        animator = GetComponent<Animator>();
    }

    void Update() {
        distance = transform.position.x - Player.instance.transform.position.x;
        if (distance < boundary) {
            // Only on the first frame in range: fixes the wave's start time and plays a random
            // pigeon call.
            if(!actionComplete) {
                currentTime = Time.time;

                if (Random.Range(0f, 1f) > 0.5f) {
                    EffectManager.instance.Play("Pigeon0");
                } else {
                    EffectManager.instance.Play("Pigeon1");
                }
            }
            StartMoving();
            
        }

        // With boundary 5, it is destroyed once over 20 units behind the player.
        if(actionComplete && distance * -1 > boundary * 4) {
            Destroy(gameObject);
        }
    }

    private void StartMoving() {
        // pos keeps the straight path; the sine offset is added fresh each frame, so it never
        // accumulates.
        pos -= transform.right * Time.deltaTime * moveSpeed;
        transform.position = pos + transform.up * Mathf.Sin((Time.time - currentTime) * frequency) * magnitude;
        animator.SetTrigger("Hunt");
        actionComplete = true;
        
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if (!didHit && other.gameObject.layer == (int) Layer.PLAYER) {
            didHit = true;
            other.GetComponent<Player>().Damage(1);
        }
    }
}
