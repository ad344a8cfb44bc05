/*
 * A pickup that rotates 60 degrees per second. A player-layer collider entering its trigger adds
 * amount to energy, plays a sound and destroys it.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindJelly : MonoBehaviour
{
    public int amount = 1;

    private void Update()
    {
        gameObject.transform.Rotate(Vector3.forward * 60 * Time.deltaTime);
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.layer == (int) Layer.PLAYER)
            {
            Player.instance.energy += amount;
            EffectManager.instance.Play("JellyBell");
            Destroy(gameObject);
            }
    }
}
