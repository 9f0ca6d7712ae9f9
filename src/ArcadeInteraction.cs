/*
 * Runs an arcade cabinet as a state machine in machineState. Standing in the trigger with interact
 * pressed, a token and an idle machine spends one token, freezes the player's movement, camera and
 * weapon scripts, and enters state 1. State 1 pins the player, zooms in and flags zombies as
 * stopped for 3 seconds, then moves to state 2, which shows the minigame. Setting state 3 restores
 * everything and returns to 0.
 */
using UnityEngine;

public class ArcadeInteraction : MonoBehaviour
{   
    public Transform standSpot, lookSpot, cam;
    public float animSpeed, Timer;
    Inputs inputs;
    StopZombies stopZombies;
    public GameObject player;
    public GameObject crosshair;
    
    //0 off
    //1 animating
    //2 Playing
    //3 Finished
    public int machineState;
    public GameObject miniGame;

    public float FoV;
    void Awake()
    {
        // The starting field of view is saved so that state 3 can restore it.
        FoV = Camera.main.fieldOfView;
        player = GameObject.FindGameObjectWithTag("Player");
        inputs = player.GetComponent<Inputs>();
        stopZombies = GameObject.FindGameObjectWithTag("ZombieManager").GetComponent<StopZombies>();
        machineState = 0;
    }

    void OnTriggerStay(Collider other)
    {
        // Because the machine must be in state 0, staying in the trigger cannot spend a second
        // token while it is in use.
        if (other.tag == "Player" && inputs.Interacting == true && player.GetComponent<StatsManager>().tokens > 0 && machineState == 0)
        {
            player.GetComponent<StatsManager>().tokens -= 1;
            player.GetComponent<Movement>().enabled = false;
            player.GetComponent<CameraRotation>().enabled = false;
            player.GetComponent<WeaponModifiers>().enabled = false;
            machineState = 1;
        }
    }
    void Update()
    {
        if (machineState == 1)
        {
            // Each frame in state 1 the camera is forced to a fixed local rotation, and the player
            // is held at standSpot.
            cam.localRotation = Quaternion.Euler(7.29f, 180, 0);
            stopZombies.inMachine = true;
            Timer += Time.deltaTime;
            player.transform.position = standSpot.position;
            player.transform.rotation = standSpot.rotation;
            crosshair.SetActive(false);
            // The zoom drops 20 degrees per second and then snaps to 30; from 60 it takes 1.5
            // seconds, well inside the 3-second timer.
            if (Camera.main.fieldOfView > 30)
            {
                Camera.main.fieldOfView -= Time.deltaTime * 20;
            }
            else
            {
                Camera.main.fieldOfView = 30;
            }
            if (Timer >= 3)
            {
                // Timer is reset so that the next use counts from zero.
                Timer = 0;
                machineState = 2;
            }
        }

        if (machineState == 2)
        {
            // In state 2 the minigame is set active again every frame until state 3.
            miniGame.SetActive(true);
        }
        if (machineState == 3)
        {
            stopZombies.inMachine = false;
            miniGame.SetActive(false);
            player.GetComponent<Movement>().enabled = true;
            player.GetComponent<CameraRotation>().enabled = true;
            player.GetComponent<WeaponModifiers>().enabled = true;
            crosshair.SetActive(true);
            Camera.main.fieldOfView = FoV;
            machineState = 0;
        }
    }
}
