using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Wall weapon bought with kill points; the purchase is applied in OnDestroy, so destroying this
/// object while its scene is loaded hands its weapon to the player and charges the price.
/// </summary>
public class WeaponPickUp : MonoBehaviour
{
    //Player refrences
    Inputs inputs;
    StatsManager statsManager;
    WeaponModifiers weaponModifiers;

    //Gun Modifiers
    public int weaponType = 1;
    public float fireRate = 1f;
    public float burstRate = 0.1f;
    public float Spread = 0.5f;
    public float reloadTimer = 1f;
    public int bulletNum = 1;
    public int DMG = 10;

    //Script variables
    public string GunString;
    public int pointReq;
    public TextMeshProUGUI buyPrompt;
    public int reserveAmmo;

    //Sets the refrences and makes sure the point prompt is off when starting
    private void Start()
    {
        statsManager = GameObject.FindGameObjectWithTag("Player").GetComponent<StatsManager>();
        inputs = GameObject.FindGameObjectWithTag("Player").GetComponent<Inputs>();
        weaponModifiers = GameObject.FindGameObjectWithTag("Player").GetComponent<WeaponModifiers>();
        buyPrompt.text = null;
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Player") //Checks collider for the player's tag
        {
            buyPrompt.text = pointReq + " points to purchase " + GunString; //Activates the point prompt 
            // Points are the player's Kills count; a price equal to the current count is allowed
            // and leaves zero.
            if (inputs.Interacting && pointReq <= statsManager.Kills) //Checks if interact is pressed and if the player has enough points
            {
                other.GetComponent<PlayerAudio>().Purchase(); //Plays the buying sound effect
                buyPrompt.text = null; //Resets the point prompt, as OnTriggerExit won't run
                // The weapon swap and point deduction happen in OnDestroy, not here.
                Destroy(gameObject); //Destroys game object
            }
        }
    }

    private void OnTriggerExit(Collider other) //Exit trigger
    {
        if (other.tag == "Player") //Check if exiting tigger is the player
        {
            buyPrompt.text = null; //Resets the point prompt
        }
    }

    private void OnDestroy()//Sets the players weapon to this weapon
    {
        if (!gameObject.scene.isLoaded) return; //Nothing is bought when the scene unloads
        weaponModifiers.weaponType = weaponType;
        weaponModifiers.bulletNum = bulletNum;
        weaponModifiers.Spread = Spread;
        weaponModifiers.fireRate = fireRate;
        // The magazine is filled with the reserveAmmo value too, so a buy of 30 starts with 30
        // loaded and 30 in reserve.
        weaponModifiers.ammoInMag = reserveAmmo;
        weaponModifiers.reserveAmmo = reserveAmmo;
        weaponModifiers.reloadTimer = reloadTimer;
        weaponModifiers.DMG = DMG;
        // Runs after the checks in OnTriggerStay, so Kills stays at or above zero for purchases
        // made there.
        statsManager.Kills -= pointReq; //Removes the points spent
    }
}
