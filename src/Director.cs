/*
 * Spawns a copy of the first enemy prefab every three seconds, offset at random by up to 100 units
 * on each axis.
 */
using System;
using UnityEngine;

public class Director : MonoBehaviour
{
    public GameObject[] enemySpawns;

    public float time;
    public float spawnCountdown;
    public float spawnCount;

    void Start()
    {
        
    }

    void Update()
    {
        time += Time.deltaTime;
        spawnCountdown += Time.deltaTime;
        // Reset to 0 on spawn, so any time past 3 seconds is dropped rather than carried over.
        if (spawnCountdown >= 3)
        {
            Spawn();
        }
    }

    private void Spawn()
    {
        short low = -100;
        short high = 100;
        Vector3 spawnDelta;
        // The int overload excludes the upper bound, giving -100 to 99.
        spawnDelta.x = UnityEngine.Random.Range(low, high);
        spawnDelta.y = UnityEngine.Random.Range(low, high);
        spawnDelta.z = 0;

        GameObject newAssault = Instantiate(enemySpawns[0]);
        newAssault.transform.Translate(spawnDelta);
        newAssault.SetActive(true);

        spawnCountdown = 0;
    }
}
