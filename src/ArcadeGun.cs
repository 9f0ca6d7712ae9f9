/*
 * Aims the gun at the cursor every frame and, while the fire input is true, fires one instant ray
 * per cycle along the gun's forward axis. Update clears canShoot and starts Shooting, which fires
 * and sets canShoot again after fireRate seconds. bulletFunction casts twice: an unmasked ray that
 * draws a short line-renderer trail, and a ray masked to zombieLayer that takes DMG off the hit
 * zombie's HP.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArcadeGun : MonoBehaviour
{
    ArcadeInputs arcadeInputs;
    public int DMG = 1;
    public float fireRate = 1;
    public float burstRate = .1f;
    public float Spread = .5f;
    public float reloadTimer = 1;
    public int bulletNum = 1;
    public LayerMask zombieLayer;
    public Transform Gun;
    public Transform Cursor;
    public bool canShoot = false;
    public bool reloading = false;
    public LineRenderer LR;
    public bool Shot = false;

    void Awake()
    {
        arcadeInputs = gameObject.GetComponent<ArcadeInputs>();
        canShoot = true;
    }
    void Update()
    {
        Gun.LookAt(Cursor);
        if (arcadeInputs.Firing == true && canShoot == true)
        {
            canShoot = false;
            StartCoroutine(Shooting());
        }
    }
    void bulletFunction()
    {
        RaycastHit hit;
        // This ray has no layer mask, so the trail ends at whatever is hit first, zombie or not;
        // if nothing is hit, no trail is shown.
        if (Physics.Raycast(Gun.position, Gun.TransformDirection(Vector3.forward), out hit, Mathf.Infinity))
        {
            // The trail starts at this object's position, not at the gun.
            LR.SetPosition(0, gameObject.transform.position);
            LR.SetPosition(1, hit.point);
            Shot = true;
            StartCoroutine(Trail());
        }
        if (Physics.Raycast(Gun.position, Gun.TransformDirection(Vector3.forward), out hit, Mathf.Infinity, zombieLayer))
        {
            Debug.Log("Did Hit Arcade");
            // Every collider on zombieLayer needs a ZombieBehaviour, or this line throws.
            hit.collider.GetComponent<ZombieBehaviour>().HP -= DMG;
        }
    }

    IEnumerator Shooting()
    {
        bulletFunction();
        // This sets the shot interval while firing is held; for example, fireRate 1 gives one shot
        // per second.
        yield return new WaitForSeconds(fireRate);
        canShoot = true;
    }

    IEnumerator Trail()
    {
        // Shot is cleared at once, and the renderer stays visible for 0.15 seconds.
        if (Shot == true)
        {
            Shot = false;
            LR.enabled = true;
            yield return new WaitForSeconds(.15f);
            LR.enabled = false;
        }
    }
}
