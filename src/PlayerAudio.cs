/*
 * Plays player footsteps on a timer while Movement reports nonzero input, picking a clip by a
 * short downward ray against three surface layers. Public methods play one-shot gunshot, reload
 * and purchase sounds on their own sources.
 */
using UnityEngine;

public class PlayerAudio : MonoBehaviour
{
    public AudioSource WalkAS;
    public AudioSource GunAS;
    public AudioSource BuyAS;

    [Space(10)]
    public LayerMask woodLayer;
    public LayerMask softLayer;
    public LayerMask concreteLayer;
    [Space(5)]

    public AudioClip[] FootStepArray;
    public AudioClip[] GunShotArray;
    public AudioClip CurrentStepSound;
    public AudioClip reload;
    public AudioClip buy;



    private float footstepCycleTimer = 0;

    public bool isRunning = false;
    public float volume = 1f;


    public float footstepSpacing = 0.5f;
    #region Update

    void Update()
    {
        float spacing;
        if (isRunning == true)
        {
            // Running shortens the step interval to 70 percent and raises the volume 1.5 times; a
            // spacing of 0.5 becomes 0.35 seconds.
            spacing = footstepSpacing * 0.7f;
            WalkAS.volume = volume * 1.5f;
        }
        else
        {
            spacing = footstepSpacing;
            WalkAS.volume = volume;
        }

        if ((GetComponent<Movement>().xInp != 0 || GetComponent<Movement>().yInp != 0))
        {
            // The timer advances only while there is input and is not reset when movement stops,
            // so it keeps partial progress into the next walk.
            footstepCycleTimer += Time.deltaTime;
            if (footstepCycleTimer >= spacing)
            {
                footstepCycleTimer = 0;
                FootStepFunction();
                WalkAS.PlayOneShot(CurrentStepSound);
            }
        }
    }
    #endregion

#region SoundFunctions
    /// <summary>
    /// The ray is 1 unit long. FootStepArray is read in groups of four (0–3 soft, 4–7 wood, 8–11
    /// concrete, upper bounds exclusive), so it needs at least 12 clips. Later checks overwrite
    /// earlier ones, so concrete wins if several match. With no hit, the previous clip is kept.
    /// </summary>
    private void FootStepFunction()
    {
        RaycastHit ray;
         if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.down), out ray, 1f, softLayer))
        {
           CurrentStepSound = FootStepArray[Random.Range(0, 4)];
        }
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.down), out ray, 1f, woodLayer))
        {
            CurrentStepSound = FootStepArray[Random.Range(4, 8)];
        }
        if (Physics.Raycast(transform.position, transform.TransformDirection(Vector3.down), out ray, 1f, concreteLayer))
        {
            CurrentStepSound = FootStepArray[Random.Range(8, 12)];
        }
    }
    public void GunShot()
    {
        // The integer Range upper bound is exclusive, so any clip in the array can be chosen.
        GunAS.PlayOneShot(GunShotArray[Random.Range(0, GunShotArray.Length)]);
    }
    public void Reload()
    {
        GunAS.PlayOneShot(reload);
    }
    public void Purchase()
    {
        BuyAS.PlayOneShot(buy);
    }
    #endregion
}
