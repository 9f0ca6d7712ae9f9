using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Removes its object one second after it is created, whatever it holds.
/// </summary>
public class QuickDespawn : MonoBehaviour
{
    private void Awake()
    {
        StartCoroutine(DespawnDelay()); //Starts lifetime of object
    }
    IEnumerator DespawnDelay()
    {
        yield return new WaitForSeconds(1); //Destroyes object after 1 seconds
        Destroy(gameObject);
    }
}
