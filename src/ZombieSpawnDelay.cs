using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawn marker that waits one second and then releases a zombie at its position as it is
/// destroyed, unless its scene is unloading.
/// </summary>
public class ZombieSpawnDelay : MonoBehaviour
{
    public GameObject ZombiePref; //Refrence to zombie game object
    public GameObject spawnedObj; //Instance of object spawned

    private void Awake()
    {
        StartCoroutine(SpawnDelay()); //Lifetime of object
    }
    IEnumerator SpawnDelay()
    {
        yield return new WaitForSeconds(1); //Returns after 1 sec
        Destroy(gameObject); //destroys parent object
    }

    private void OnDestroy()
    {
        if (!gameObject.scene.isLoaded) return;
        // Spawned as a child so it takes this transform's position and rotation, then detached so
        // it survives this object's destruction.
        spawnedObj = Instantiate(ZombiePref, transform); //spawns in zombie at position of parent
        spawnedObj.transform.parent = null; //Removes parent
    }
}
