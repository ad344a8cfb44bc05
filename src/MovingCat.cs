/*
 * Makes the cat leap once with an upward impulse when the player comes within boundary units on x,
 * with a sound and jump animation; landing clears the jump state, and the first player contact
 * deals one damage.
 */
using UnityEngine;

public class MovingCat : MonoBehaviour {
    public float boundary;
    public float jumpPower;

    private float distance;
    private bool actionComplete;
    private Rigidbody2D rigidbody;
    private Animator animator;
    private bool didHit;

    void Start() {
        actionComplete = false;
        rigidbody = GetComponent<Rigidbody2D>();
        animator = GetComponent<Animator>();
    }

    void Update() {
        distance = transform.position.x - Player.instance.transform.position.x;
        // StartMoving sets actionComplete, so the jump, trigger and sound fire only once even
        // while the player stays in range.
        if (distance < boundary && !actionComplete) {
            StartMoving();
            animator.SetTrigger("Jump");
            animator.SetBool("isJumping",true);
            EffectManager.instance.Play("Cat");
        }
        
    }

    private void StartMoving() {
        rigidbody.AddForce(Vector3.up * jumpPower, ForceMode2D.Impulse);
        actionComplete = true;
    }

    private void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.layer == (int)Layer.GROUND) {
            animator.SetBool("isJumping", false);
        }

        if (!didHit && other.gameObject.layer == (int)Layer.PLAYER) {
            didHit = true;
            other.GetComponent<Player>().Damage(1);
        }
    }
}
