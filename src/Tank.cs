using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Special enemy with 50% more health that slowly regenerates below half health and drops a token
/// when destroyed.
/// </summary>
public class Tank : MonoBehaviour
{
    ZombieHP zHP;//refrence to the zombie Hp script
    public float maxHP;
    float timer;
    //Particle system for regen
    public GameObject greenParticles;
    public GameObject token;

    private void Awake()
    {
        zHP = GetComponent<ZombieHP>();//Gets refrence
        StartCoroutine(newStartHP());//Sets the correct hp every instance a new one is spawned in
    }

    private void Update()
    {
        RegenBuff();//Calls the regen function always checking and applying buff if needed
    }

    IEnumerator newStartHP()//Sets the correct HP value
    {
        // Waits a frame so ZombieHP.Awake has already set the round's base HP before it is raised.
        yield return new WaitForEndOfFrame();
        // E.g. 120 base HP becomes 180, which is also the regen ceiling reference.
        zHP.HP += zHP.HP * 0.5f;
        maxHP = zHP.HP;
    }

    public void RegenBuff() //Regen function
    {
        if (zHP.HP < (maxHP / 2)) //If low HP enable particle system
        {
            timer += Time.deltaTime; //Regen timer
            greenParticles.SetActive(true);
            if (timer >= 3)
            {
                timer = 0;
                // Heals 5% of max every 3 seconds while under half, so it cannot pass half by
                // much.
                zHP.HP += maxHP / 20; //Heal 5% every 3 seconds
            }
        }
        else
        {
            greenParticles.SetActive(false);//Disable particle system if not low HP
        }
    }

    private void OnDestroy()
    {
        if (!gameObject.scene.isLoaded) return; //No token when the scene unloads
        transform.parent = null;
        Instantiate(token, transform.position, transform.rotation, null); //Spawns currency token upon death off object
    }
}
