/*
 * Fires the player's weapon and manages its magazine. While Fire is held and no shot or reload is
 * running, it clears canShoot and runs the coroutine for weaponType, which reopens canShoot after
 * fireRate times FireRateUp. Each round plays a shot, spawns a Bullet and raycasts from GunCast on
 * zombieLayer, taking DMG off any ZombieHP it hits. reserveAmmo is the magazine size that reloads
 * refill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class WeaponModifiers : MonoBehaviour
{
    Inputs inputs;
    PlayerAudio playerAudio;
    [Header("Weapon Fire")]
    public int DMG = 1;
    public int weaponType = 1;
    public float fireRate = 1;
    public float burstRate = 0.1f;
    public float Spread = 0.5f;
    public float reloadTimer = 1;
    public int  bulletNum = 1;
    public float FireRateUp = 1;
    public GameObject Bullet;
    public Transform Cam;
    public Transform Gun;
    public Transform GunCast;
    bool canShoot;
    bool reloading;
    public Vector3 bloom;
    public int ammoInMag;
    public int reserveAmmo;
    public LayerMask zombieLayer;
    public GameObject hitImpact;
    public TextMeshProUGUI ammoUI;
    
    void Awake()
    {
        inputs = GetComponent<Inputs>();
        playerAudio = GetComponent<PlayerAudio>();
        canShoot = true;
        Cam = GameObject.FindGameObjectWithTag("MainCamera").transform;
        ammoInMag = reserveAmmo;
    }

    // Update is called once per frame
    void Update()
    {
        // Types 1, 2 and 3 are full auto, burst and shotgun.
        if(inputs.Firing && !reloading && canShoot)
        {
            canShoot = false;
            if(weaponType == 1){
            StartCoroutine(FullAuto());
            }
            if(weaponType == 2)
            {
            StartCoroutine(Burst());
            }
            if(weaponType == 3)
            {
            StartCoroutine(Shotgun());
            }
        }
        // A manual reload runs only when the magazine is not full. reloading is raised at once so
        // that neither this check nor FixedUpdate starts a second reload.
        if(inputs.Reloading & !reloading && ammoInMag != reserveAmmo)
        {
            StartCoroutine(Reload());
            reloading = true;
        }
        ammoUI.text = ammoInMag.ToString() + "/" + reserveAmmo.ToString();
    }

    void FixedUpdate()
    {
        // An empty magazine starts a reload on its own, with no button press.
        if(ammoInMag <= 0 && !reloading)
        {
            StartCoroutine(Reload());
            reloading = true;
        }
    }

    public void bulletFunction()
    {
        playerAudio.GunShot();
        RaycastHit hit;
        // bloom shifts where the ray starts, not its direction, so shotgun pellets cast parallel
        // rays offset by up to Spread on world x and y.
        if(Physics.Raycast(GunCast.position + bloom, GunCast.TransformDirection(Vector3.forward), out hit, Mathf.Infinity, zombieLayer))
        {
            Debug.Log("Did Hit");
            hit.collider.GetComponent<ZombieHP>().HP -= DMG;
        }
    }

    IEnumerator FullAuto()
        {
            bloom = new Vector3(0f, 0f, 0f);
            Instantiate(Bullet, Gun);
            bulletFunction();
            ammoInMag -= 1;
            yield return new WaitForSeconds(fireRate * FireRateUp);
            
            canShoot = true;
        }
    IEnumerator Burst()
    {
        for(int i = 0; i < bulletNum && ammoInMag > 0; i++)
        {
            bloom = new Vector3(0f, 0f, 0f);
            Instantiate(Bullet, Gun);
            bulletFunction();
            // A burst spends one round per shot, up to bulletNum rounds or what the magazine holds,
            // burstRate seconds apart.
            ammoInMag -= 1;
            yield return new WaitForSeconds(burstRate);
        }
        yield return new WaitForSeconds(fireRate * FireRateUp);
        
        canShoot = true;
    }

    IEnumerator Shotgun()
    {
        for(int i = 0; i < bulletNum; i++)
        {
            bloom = new Vector3(Random.Range(-Spread, Spread), Random.Range(-Spread, Spread), 0f);
            Instantiate(Bullet, Gun.position + bloom, Gun.rotation);
            bulletFunction();
        }
        // A whole shotgun volley of bulletNum pellets costs one round.
        ammoInMag -= 1;
        yield return new WaitForSeconds(fireRate * FireRateUp);
        
        canShoot = true;
    }

    /// <summary>
    /// Plays the reload sound, waits reloadTimer seconds, then refills to reserveAmmo. A shot
    /// coroutine that is already running keeps going meanwhile.
    /// </summary>
    IEnumerator Reload()
    {
        playerAudio.Reload();
        yield return new WaitForSeconds(reloadTimer);
        ammoInMag = reserveAmmo;
        reloading = false;
    }
}
