/*
 * Spawns a random wind prefab whenever the player passes Spawngap beyond the last spawn x. The
 * prefab is dropped onto ground found by a downward raycast.
 */
using System.Collections.Generic;
using UnityEngine;

public class WindSpawner : MonoBehaviour
{
    private GameObject windJelly;

    public LayerMask whatIsGround;

    private float lastXpos;
    private float currentXpos;
    private float spawnXpos;
    private float spawnYpos;
    private Vector2 spawnPosition;

    public List<GameObject> windPrefabs = new List<GameObject>();

    public float Spawngap = 5.0f;
    public float fromPlayerDistance = 20.0f;
    int windNum = 6;

    void Start()
    {
        lastXpos = Player.instance.transform.position.x;
    }

    void Update()
    {
        currentXpos = Player.instance.transform.position.x;
        if (currentXpos - lastXpos >= Spawngap )
        {
            // Spacing grows with the previous prefab's child count, starting at 6. For example,
            // player at 5, distance 20 and 6 children give 5 + 20 + 36 = 61.
            spawnXpos = currentXpos + fromPlayerDistance + windNum * 6;
            lastXpos = spawnXpos;
            int i = Random.Range(0, windPrefabs.Count);
            if (i == 0)
            {
                spawnYpos = Random.Range(-3f, 6.5f);
            }
            else
            {
                spawnYpos = 0;
            }
            spawnPosition = new Vector2(spawnXpos, spawnYpos+CameraRig.instance.transform.position.y+100);
            // The ray starts 100 above the camera's height, reaches 200 down, and the spawn sits 6
            // above the ground it hits.
            spawnPosition = Physics2D.Raycast(spawnPosition, Vector2.down, 200, whatIsGround).point + new Vector2(0, 6);
            windJelly = Instantiate(windPrefabs[i], spawnPosition, Quaternion.identity);
            // Stored so the next spawn's spacing reflects this prefab's size.
            windNum = windPrefabs[i].transform.childCount;
        }
    }
}
