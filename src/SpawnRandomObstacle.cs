/*
 * Spawns a random prefab from enemyPrefab ahead of the player, at y 0, whenever the player's x has
 * moved randomObstaclesPerMeter past the last marker.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnRandomObstacle : MonoBehaviour
{
    private GameObject obstacle;

    public float randomObstaclesPerMeter;

    private float lastXpos;
    private float currentXpos;
    private float spawnXpos;
    private Vector2 spawnPosition;

    public List<GameObject> enemyPrefab = new List<GameObject>();

    public float ObstacleDistance = 20.0f;

    void Start()
    {
        lastXpos = Player.instance.transform.position.x;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 camerapos = CameraRig.instance.transform.position;
        // Nothing spawns while the camera is above y 10.
        if (camerapos.y > 10)
            return;
         currentXpos = Player.instance.transform.position.x;
        if (currentXpos - lastXpos >= randomObstaclesPerMeter)
        {
            spawnXpos = currentXpos + ObstacleDistance;
            // The marker becomes the spawn x, not the player's x. With a gap of 5: the player
            // reaches 5, an obstacle spawns at 25, and the next one waits until the player passes
            // 30.
            lastXpos = spawnXpos;
            spawnPosition = new Vector2(spawnXpos, 0);
            int i = Random.Range(0, enemyPrefab.Count);
            obstacle = Instantiate(enemyPrefab[i], spawnPosition, Quaternion.identity);
        }

    }
}
