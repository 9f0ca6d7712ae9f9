/*
 * Acts as one buff choice after the arcade minigame. When the arcade player stands in its trigger
 * and fires, it applies the buff picked by buffIndex to the Player-tagged object and sets the
 * machine's machineState to 3. Firing during the first second after Awake picks nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PickingABuff : MonoBehaviour
{
    public GameObject player;
    public GameObject arcadeMachine;
    Buffs buffs;
    bool interactionActive;
    public GameObject shader;
    public int buffIndex;

    void Awake()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        buffs = player.GetComponent<Buffs>();
        interactionActive = false;
        StartCoroutine(Delay());
    }

    void OnTriggerStay(Collider other)
    {
        if(other.tag == "ArcadePlayer")
        {
            // Hides shader while the arcade player is inside and shows it again on exit.
            shader.SetActive(false);
            if(other.GetComponent<ArcadeInputs>().Firing && interactionActive == true)
            {
                Debug.Log(gameObject.name + "Picked");
                BuffIndexFunction();
                arcadeMachine.GetComponent<ArcadeInteraction>().machineState = 3;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
       if(other.tag == "ArcadePlayer")
       {
            shader.SetActive(true);
       }
    }

    /// <summary>
    /// Index 1 speeds up regen, 2 heals fully to a max HP of 9, 3 raises walk and sprint speed, and
    /// 4 sets a 0.65 fire-delay multiplier. Any other index does nothing.
    /// </summary>
    public void BuffIndexFunction()
    {
        if(buffIndex == 1)
        {
            buffs.regenActive = true;
        }
        if(buffIndex == 2)
        {
            buffs.HPBuff();
        }
        if(buffIndex == 3)
        {
            player.GetComponent<Movement>().walkSpeed = 2f;
            player.GetComponent<Movement>().sprintSpeed = 2.62f;
        }
        if(buffIndex == 4)
        {
            player.GetComponent<WeaponModifiers>().FireRateUp = 0.65f;
        }
    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(1f);
        interactionActive = true;
    }
}
