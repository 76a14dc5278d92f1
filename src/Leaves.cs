/*
 * Spawns one random prefab from leaves as a child every spawnTime seconds; initSpawnTime is both
 * the first delay and the running countdown.
 */
using UnityEngine;

public class Leaves : MonoBehaviour {

    [SerializeField] float initSpawnTime = 2f;
    [SerializeField] float spawnTime = 3f;

    [SerializeField]
    GameObject[] leaves;


    // Update is called once per frame
    void Update() {
        if (initSpawnTime <= 0) {
            Instantiate(leaves[Random.Range(0, leaves.Length)], transform);
            initSpawnTime = spawnTime;
        }
        else {
            initSpawnTime -= Time.deltaTime;
        }
    }
}
