/*
 * Spawns zombies at this object's position in waves after a grace period. Each zombie is parented
 * to the spawner and given the same destinations array. Wave sizes grow as powers of two of a
 * randomly rising wave value, and the pause between waves shortens toward spawnRateCap.
 * GoalReached freezes time, switches the music and shows the game-over menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZombieSpawner : MonoBehaviour {
    [SerializeField]
    GameObject zombiePrefab;

    [SerializeField]
    GameObject gameOverMenu;

    [SerializeField]
    AudioSource bgAudio;
    [SerializeField]
    AudioClip endMusic;

    
    [Space(10f)]
    [SerializeField]
    float gracePeriod;

    [SerializeField]
    float initialSpawnRate;
    [SerializeField]
    float spawnRateIncrease;
    [SerializeField]
    float spawnRateCap;

    float spawnRate;
    float wave = 0;

    [Space(10f)]
    [SerializeField]
    Vector3[] destinations;

    void Start() {
        spawnRate = initialSpawnRate;
        for (int i = 0; i < destinations.Length; i++) {
            // Every waypoint is set to z -9 before any zombie receives the array.
            destinations[i].z = -9;
        }
        StartCoroutine(spawn());
    }

    void Update () {
        Debug.DrawLine(transform.position, destinations[0]);
		for(int c = 0; c < destinations.Length - 1; c++) {
            Debug.DrawLine(destinations[c], destinations[c + 1]);
        }
	}

    IEnumerator spawn() {
        yield return new WaitForSeconds(gracePeriod);
        while (true) {
            // wave is fractional and the count is truncated, so wave 1.7 gives 2^1.7 ≈ 3.25, which
            // spawns 3 zombies.
            int numSpawns = (int)Mathf.Pow(2, wave);
            for (int i = 0; i < numSpawns; i++) {
                GameObject obj = Instantiate(zombiePrefab, transform.position, Quaternion.identity);
                obj.transform.SetParent(transform);
                obj.GetComponent<ZombieMove>().Destinations = destinations;
                yield return new WaitForSeconds(Random.Range(0.1f, 1f));
            }
            // One second per zombie spawned is taken off the wait, so spawnRate 10 with 3 zombies
            // waits 7 seconds after the last one.
            yield return new WaitForSeconds(spawnRate - numSpawns * 1f);
            wave += Random.Range(0.1f, 1f);
            // The step applies only while spawnRate is above the cap, so it can end below the cap
            // by up to one step, for example 5.5 minus 1 gives 4.5 with a cap of 5.
            if (spawnRate > spawnRateCap) spawnRate -= spawnRateIncrease;
        }
    }

    public void GoalReached() {
        Time.timeScale = 0;
        bgAudio.Stop();
        bgAudio.clip = endMusic;
        bgAudio.Play();
        gameOverMenu.SetActive(true);
    }
}
