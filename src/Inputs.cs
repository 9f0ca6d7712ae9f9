/*
 * Holds the player's latest input values, written by PlayerControls callbacks and read by the
 * movement, camera, weapon, shop and menu scripts. controller is true while the last input came
 * from a gamepad. The pause button enables pauseMenu, which pauses the game.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class Inputs : MonoBehaviour
{
    PlayerControls playerControls;
    public Vector2 movementInput;
    public float horizontalInp;
    public float verticalInp;

    public bool controller = false;
    public bool Firing = false;
    public bool Interacting = false;
    public bool Reloading = false;
    public bool Sprinting = false;
    public InGameMenu pauseMenu;

    private void OnEnable()
    {
        // Actions are created and subscribed only once, as in ArcadeInputs.
        if (playerControls == null)
        {
            playerControls = new PlayerControls();
            Read(playerControls.Player.Movement, i => movementInput = i.ReadValue<Vector2>());
            Read(playerControls.Player.Look, i => { horizontalInp = i.ReadValue<Vector2>().x; verticalInp = i.ReadValue<Vector2>().y; });
            Read(playerControls.Player.Fire, i => Firing = i.ReadValueAsButton());
            Read(playerControls.Player.Interact, i => Interacting = i.ReadValueAsButton());
            Read(playerControls.Player.Reload, i => Reloading = i.ReadValueAsButton());
            Read(playerControls.Player.Sprint, i => Sprinting = i.ReadValueAsButton());
            // The main menu has no pause menu.
            Read(playerControls.Player.Pause, i => { if (i.ReadValueAsButton() && pauseMenu != null) pauseMenu.enabled = true; });
        }
        playerControls.Enable();
    }

    private void OnDisable()
    {
        playerControls.Disable();
    }

    void Read(InputAction action, System.Action<InputAction.CallbackContext> read)
    {
        action.performed += i => { read(i); controller = i.control.device is Gamepad; };
    }
}
