/*
 * Acts as the minigame's start prompt. Any input after a half-second delay enables the gun, the
 * player movement, the animators and the zombie, then deactivates this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ArcadeManager : MonoBehaviour
{
    ArcadeInputs arcadeInputs;
    public GameObject player;
    public GameObject zombie;
    public GameObject playerAnimator;
    bool InputDelayed;


    void Awake()
    {
        arcadeInputs = player.GetComponent<ArcadeInputs>();
        InputDelayed = false;
        // Any input during the first 0.5 seconds is ignored, because InputDelayed is still false.
        StartCoroutine(InputLagFunction());
    }
    
    // Update is called once per frame
    void Update()
    {
        if (arcadeInputs.anyInput == true && InputDelayed == true)
        {
            player.GetComponent<ArcadeGun>().enabled = true;
            player.GetComponent<PlayerMove>().enabled = true;
            playerAnimator.GetComponent<Animator>().enabled = true;
            zombie.GetComponent<ZombieBehaviour>().enabled = true;
            zombie.GetComponent<Animator>().enabled = true;
            // Deactivating this object stops its Update, so the enabling runs once each time it is
            // activated.
            gameObject.SetActive(false);
        }
    }
    IEnumerator InputLagFunction()
    {
        yield return new WaitForSeconds(.5f);
        InputDelayed = true;
    }
}
