/*
 * Counts the numbered platform prefabs at start. Then, whenever gameController raises
 * spawnPlatform, it places one random prefab ahead of this object and clears the flag.
 */
using UnityEngine;

public class platformSpawner : MonoBehaviour {

    public   	int 		randomInt;
    public      int         platformCount;
    public 		Transform 	Transform;
    public      GameObject  platformPrefab;

    void Start() {
        Transform       =   gameObject.GetComponent<Transform>();
        // Probes Prefabs/0, Prefabs/1 and so on until a load fails, so platformCount is the length
        // of the unbroken run from 0.
        while (Resources.Load<GameObject>("Prefabs/" + platformCount) != null ) {
            platformCount++;
        }
    }

    void LateUpdate() {
    	if (gameController.spawnPlatform) {
            _spawnPlatform();      		
    	}
    }

    void _spawnPlatform() {
        float           	yRan            =   Random.Range(-12f, -6f);
        // Random.Range with ints excludes its maximum, so level 1 can only pick prefab 0. Each
        // level opens one more prefab until all platformCount are in play.
        if (gameController.level < platformCount) {
            randomInt           =   Random.Range(0, gameController.level);
        } else {
            randomInt           =   Random.Range(0, platformCount);
        }    
        // New platforms appear 28 units ahead in x at a random height from −12 to −6.
        Vector3             spawnPos        =   new Vector3(Transform.position.x + 28, yRan, 90);
        platformPrefab      =   Resources.Load<GameObject>("Prefabs/" + randomInt);
        Instantiate(platformPrefab, spawnPos, Quaternion.identity);
        // The flag is cleared here, so each request makes one platform.
        gameController.spawnPlatform = false;
    }
}
