using UnityEngine;

/// <summary>
/// Explosion effect that grows each axis by explosionRadius per second for 0.3 seconds, e.g. a
/// radius of 10 adds about 3 units per axis.
/// </summary>
public class DeathCubeScript : MonoBehaviour
{
    public float Timer;
    public float explosionRadius;

    void Update()
    {
        Timer += Time.deltaTime; //Explosion lifetime
        transform.localScale = new Vector3(transform.localScale.x + (Time.deltaTime * explosionRadius), transform.localScale.y + (Time.deltaTime * explosionRadius), transform.localScale.z + (Time.deltaTime * explosionRadius));//Increases the object size over time
        if (Timer >= .3f)//If lifetime reaches .3 seconds destroy object
        {
            Destroy(gameObject, 0);
        }
    }
}
