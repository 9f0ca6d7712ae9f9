/*
 * Moves the arcade player on a CharacterController from the ArcadeInputs axes. It destroys the
 * player at zero HP, and on destruction sets the arcade machine's machineState to 3.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
    ArcadeInputs arcadeInputs;
    CharacterController controller;
    public GameObject ArcadeMachine;
    public float yInp, xInp;
    public Vector3 moveDirection;
    public float speed;
    public int HP;

    void Awake()
    {
        arcadeInputs = gameObject.GetComponent<ArcadeInputs>();
        controller = gameObject.GetComponent<CharacterController>();
    }

    // Update is called once per frame
    void Update()
    {
        yInp = arcadeInputs.yInput;
        xInp = arcadeInputs.xInput;
        moveDirection = transform.forward * yInp;
        moveDirection += transform.right * xInp;
        // Normalizing keeps diagonal moves as fast as straight ones. Speed scales the vector here
        // and again in Move, so speed 2 covers 4 units per second.
        moveDirection.Normalize();
        moveDirection *= speed;
        controller.Move(moveDirection * Time.deltaTime * speed);
        if(HP <= 0)
        {
            Destroy(gameObject);
        }
    }

    void OnDestroy()
    {
        ArcadeMachine.GetComponent<ArcadeInteraction>().machineState = 3;
    }
}
