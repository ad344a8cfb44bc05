/*
 * Mirrors the player's health as a row of icon images: built once from the starting health, then
 * trimmed from the end as health drops.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour {
    public Canvas canvas;
    public int healthCount;
    public Image healthImage;
    private Image[] healthBar;
    public Vector2 healthIconPosition;

    // Start is called before the first frame update
    void Start() {
        healthCount = Player.instance.health;
        healthBar = new Image[healthCount];

        for(int i=0;i<healthCount; i++) {
            healthBar[i] = Instantiate(healthImage, healthIconPosition, Quaternion.identity);
            healthBar[i].transform.parent = canvas.transform;

            // Icons zigzag: from (0,0) they land at (0,0), (36,14), (60,0), (96,14).
            if (i % 2 == 0) {
                healthIconPosition.x += 36f;
                healthIconPosition.y += 14f;
            } else {
                healthIconPosition.x += 24f;
                healthIconPosition.y -= 14f;
            }
        }
    }

    // Update is called once per frame
    void Update() {
        int currentHealth = Player.instance.health;
        // Removes one icon per lost point, last first, so a two-point hit clears two icons in one
        // frame.
        while(healthCount != currentHealth) {
            Destroy(healthBar[healthCount - 1]);
            healthCount--;
        }
    }
}
