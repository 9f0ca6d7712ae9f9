using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Moves the zombie toward the player and strikes when the player is inside attackRange.
/// </summary>
public class ZombieChasing : MonoBehaviour
{
    ZombieAudio zombieAudio;//Refrence to Zombie Audio
    public NavMeshAgent agent; //Refrence to nafigation of object
    
    public Transform playerTrans; //Position of player
    public GameObject playerOBJ; //Game object instance of player
    public LayerMask playerMask; //Find player layer

    StopZombies stopZombies;//Refrence to the pause script
    public float attackRange =1; //Distance the zombie hits at
    public bool attackBool; //If the zombie is attacking
    public Animator anim; //Refrence to animations 

    private void Awake()
    {
        playerTrans = GameObject.FindGameObjectWithTag("Player").transform; //Sets refrences
        playerOBJ = playerTrans.gameObject;
        agent = GetComponent<NavMeshAgent>();
        zombieAudio = GetComponent<ZombieAudio>();
        anim = GetComponent<Animator>();
        stopZombies = GameObject.FindGameObjectWithTag("ZombieManager").GetComponent<StopZombies>();
    }

    //FixedUpdate checking for zomobie state
    private void FixedUpdate()
    {
        if(stopZombies.inMachine)//If pause is enabled stop running code
        {
            // Holds the agent in place while paused; attacks and chasing are skipped until
            // inMachine clears.
            agent.SetDestination(transform.position);
        }
        if(!stopZombies.inMachine)
        {
            if (Physics.CheckSphere(transform.position, attackRange, playerMask))
            {
                Attack();
            }
            else
            {
                Chase();
                zombieAudio.FootStepFunction();//Plays footsteps
            }
        }
    }

    void Chase()
    {
        agent.SetDestination(playerTrans.position);//Sets pathfinding to position of the player
    }

    void Attack()
    {
        // attackBool keeps one attack in flight at a time; it is cleared only at the end of
        // HitDelay.
        if(!attackBool)
        {
            attackBool = true; //Sets attacking to true
            anim.SetBool("Attacking", true);//Enables attack animation
            agent.SetDestination(transform.position); //Stops zombie from moving
            StartCoroutine(HitDelay());//sets animation finish time
        }
    }

    IEnumerator HitDelay()
    {
        zombieAudio.AttackFunction();//Plays attack noise
        yield return new WaitForSeconds(.3f);
        // Range is checked again after the wind-up, so a player who steps out within 0.3 seconds
        // takes no damage.
        if(Physics.CheckSphere(transform.position, attackRange, playerMask))//Checks if the player is infront of zombie
        {
            playerOBJ.GetComponent<StatsManager>().playerHit();//Deals damage to player
        }
        anim.SetBool("Attacking", false);//turns off attack animation
        attackBool = false;//marks attack as off
    }
}
