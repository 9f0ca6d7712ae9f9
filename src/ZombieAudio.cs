/*
 * Zombie version of the surface-based footstep sounds. Update only sets spacing and volume. The
 * step timer advances each time FootStepFunction is called, and source 1 plays the steps while
 * source 0 plays the attack clips.
 */
using UnityEngine;

public class ZombieAudio : MonoBehaviour
{
    public AudioSource[] zombieAudioSource;

    [Space(10)]
    public LayerMask woodLayer;
    public LayerMask softLayer;
    public LayerMask concreteLayer;
    [Space(5)]

    public AudioClip[] FootStepArray;
    public AudioClip[] AttackArray;
    public AudioClip CurrentStepSound;



    private float footstepCycleTimer = 0;

    public bool isRunning = false;
    public float volume = 1f;

    public float footstepSpacing = 0.5f;
    public float spacing;
    #region Update

    void Update()
    {
        if (isRunning == true)
        {
            spacing = footstepSpacing * 0.7f;
            zombieAudioSource[1].volume = volume * 1.5f;
        }
        else
        {
            spacing = footstepSpacing;
            zombieAudioSource[1].volume = volume;
        }
    }
    #endregion

    #region SoundFunctions

    public void FootStepFunction()
    {
        // The timer adds the frame time on each call, so spacing is in seconds only if the caller
        // invokes this once per frame while walking.
        footstepCycleTimer += Time.deltaTime;
        if (footstepCycleTimer >= spacing)
        {
            footstepCycleTimer = 0;
            // Plays the clip chosen on an earlier call, then picks the next one below.
            zombieAudioSource[1].PlayOneShot(CurrentStepSound);
        }
        RaycastHit ray;
        // Uses the same four-clip grouping as the player: 0–3 soft, 4–7 wood, 8–11 concrete, with
        // later matches winning.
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
    public void AttackFunction()
    {
        // Picks any attack clip at random, because the upper bound is exclusive.
        zombieAudioSource[0].PlayOneShot(AttackArray[Random.Range(0, AttackArray.Length)]);
    }
    #endregion
}
