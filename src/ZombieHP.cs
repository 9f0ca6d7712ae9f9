using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Zombie health, berserk speed-up and death effects; its destruction counts as a kill for both the
/// round and the player's points.
/// </summary>
public class ZombieHP : MonoBehaviour
{
    public Spawning spawning;
    public StatsManager statsManager; //Sets a refrence to other scripts
    public float HP = 100;
    public float speed; //Movement speed variable
    public NavMeshAgent agent; //Navigates the zombies
    public Animator anim; //Animiaztion controller
    public Material deathMat; //Material on death
    public GameObject deathParticles; //Basic zombie death particles 
    public GameObject explosion; //Death explosion effect

    private void Awake()
    {
        spawning = GameObject.FindGameObjectWithTag("ZombieManager").GetComponent<Spawning>();//Refrences to scripts
        statsManager = GameObject.FindGameObjectWithTag("Player").GetComponent<StatsManager>();
        // Base 100 plus the round's bonus, e.g. round 3 gives 120.
        HP = 100 + spawning.zombieHPScale; //Base zombie Health
        anim = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();
        agent.speed = speed;
    }

    private void Update()
    {
        // This block runs every frame while HP is zero or below, so Death is started again each
        // frame until the object is gone.
        if(HP <=0) //On death disable navmesh, change material, turn off animations and run death coroutine
        {
            agent.SetDestination(transform.position);
            anim.SetBool("Dead", true);
            anim.SetBool("Beserk", false);
            transform.GetChild(0).gameObject.GetComponent<Renderer>().material = deathMat;
            StartCoroutine(Death());
        }
        // The threshold works out to zombieHPScale alone, so in round 1, where it is 0, no zombie
        // goes berserk; in round 3 it triggers at 20 HP or less.
        if (HP <= 100 + spawning.zombieHPScale - 100 && HP > 0) //If HP drops to the round's health increase zombie gets beserk buff
        {
            anim.SetBool("Beserk", true); //plays aniamtion
            // Set from the base speed each time, so the boost does not stack.
            agent.speed = speed * 2.5f; //Zombies are quicker
        }
    }

    private void OnDestroy()//Spawns particle effects and increases kill score
    {
        // Any destruction while the scene is loaded counts as a kill, which can advance rounds.
        if (!gameObject.scene.isLoaded) return;
        spawning.zombiesKilled++;
        statsManager.Kills++;
        Instantiate(explosion, transform.position, transform.rotation); //Explosion at zombie death
        for (int i = 0; i < 20; i++) //Spawns 20 zombie gibs
        {
            // Twenty gibs are scattered within a 1.2-unit cube centred on the zombie.
            Instantiate(deathParticles, new Vector3(Random.Range(transform.position.x - .6f, transform.position.x + .6f), Random.Range(transform.position.y - .6f, transform.position.y + .6f), Random.Range(transform.position.z - .6f, transform.position.z + .6f)), transform.rotation);
        }
    }

    IEnumerator Death()
    {
        yield return new WaitForSeconds(.4f); //Countdown to destroy object
        Destroy(gameObject);
    }
}
