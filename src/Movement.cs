/*
 * Walks the player on a CharacterController from Inputs.movementInput along the body's facing, at
 * walkSpeed, or at sprintSpeed while sprint is held, and tells PlayerAudio when it is running.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    Inputs inputs;
    CharacterController controller;
    PlayerAudio playerAudio;
    public float yInp, xInp;
    public Vector3 moveDirection;
    public float walkSpeed = 1.5f;
    public float sprintSpeed = 2f;

    void Awake()
    {
        inputs = gameObject.GetComponent<Inputs>();
        controller = gameObject.GetComponent<CharacterController>();
        playerAudio = gameObject.GetComponent<PlayerAudio>();
    }

    // Update is called once per frame
    void Update()
    {
        yInp = inputs.movementInput.y;
        xInp = inputs.movementInput.x;
        playerAudio.isRunning = inputs.Sprinting;
        moveDirection = transform.forward * yInp;
        moveDirection += transform.right * xInp;
        // Speed is in units per second.
        controller.Move(moveDirection * Time.deltaTime * (inputs.Sprinting ? sprintSpeed : walkSpeed));
    }
}
