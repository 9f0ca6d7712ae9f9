/*
 * Drives an arcade zombie that walks toward player and turns to face it. While it touches the
 * arcade player it slows and builds attackTimer, taking 1 HP through PlayerMove per full second of
 * contact. Type 1 heals below half HP and type 2 hits sooner. At zero HP it takes on the dead
 * look; 0.4 s later it shows winOptions and destroys itself, which spawns the explosion and
 * particles.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ZombieBehaviour : MonoBehaviour
{
    public float speed = 1;
    public float defaultSpeed = 3;
    public Transform player;
    public float HP = 100;
    public float startHP = 100;
    public int ZombieType;
    public float attackTimer;
    public GameObject deathParticles;
    public GameObject explosion;
    public Material deathMat;
    public Animator anim;
    public GameObject winOptions;
    float regenTimer;
    public GameObject greenParticles;
    
    void Awake()
    {
        anim = GetComponent<Animator>();
        startHP = HP;
    }

    // Update is called once per frame
    void Update()
    {
        float singleStep = Time.deltaTime * speed;
        transform.position = Vector3.MoveTowards(transform.position, player.position, singleStep);
        transform.LookAt(player);
        if(HP <= 0){
            anim.SetBool("Dead", true);
            transform.GetChild(0).gameObject.GetComponent<Renderer>().material = deathMat;
            StartCoroutine(Death());
        }
    }
    void OnTriggerStay(Collider other)
    {
        if(other.tag == "ArcadePlayer")
        {
            speed = 0.2f;
            // Contact time builds up only inside the trigger; leaving resets it and restores
            // defaultSpeed.
            attackTimer += Time.deltaTime;
        }
    }

    void OnTriggerExit(Collider other)
    {
       if(other.tag == "ArcadePlayer")
       {
            speed = defaultSpeed;
            attackTimer = 0;
       }
    }

    void LateUpdate()
    {
        // Each time the count passes one second, 1 HP comes off PlayerMove and the count restarts.
        if(attackTimer > 1f)
        {
            attackTimer = 0f;
            player.GetComponent<PlayerMove>().HP -= 1;
        }
        if(ZombieType == 1)
        {
            Ztank();
        }
        if(ZombieType == 2)
        {
            Zspeed();
        }
    }
    void OnDestroy()
    {
        if (!gameObject.scene.isLoaded) return;
        Instantiate(explosion, transform.position, transform.rotation);
        // Spawns twenty particles at random points in a 1.2-unit cube centred on the zombie.
        for(int i = 0; i < 20; i++)
        {
            Instantiate(deathParticles, new Vector3(Random.Range(transform.position.x - 0.6f , transform.position.x + 0.6f), Random.Range(transform.position.y - 0.6f, transform.position.y + 0.6f), Random.Range(transform.position.z - 0.6f, transform.position.z + 0.6f)), transform.rotation);
        }
    }
    IEnumerator Death()
    {
        yield return new WaitForSeconds(0.4f);
        winOptions.SetActive(true);
        Destroy(gameObject);
    }

    public void Ztank()
    {
        // With startHP 100, healing starts below 50 and adds 5 HP every 0.5 s, which is 10 HP per
        // second, until HP is back to 50.
        if(HP<startHP/2)
        {
            regenTimer += Time.deltaTime;
            greenParticles.SetActive(true);
            if(regenTimer >= 0.5f)
        {
            regenTimer = 0f;
            HP += 5f;
        }
        }
        else
        {
            greenParticles.SetActive(false);
        }

    }

    public void Zspeed()
    {
        // attackTimer is floored at 0.5 every frame, so after each reset a hit needs only 0.5 s of
        // contact.
        if(attackTimer < 0.5f){
            attackTimer = 0.5f;
        }
    }

}
