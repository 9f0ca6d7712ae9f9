/*
 * Holds the last value of each ArcadeControls action in public fields, which ArcadeGun and
 * ArcadeManager read each frame. The controls are built only on the first enable. Later enables
 * turn the same instance back on, and OnDisable turns it off.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class ArcadeInputs : MonoBehaviour
{
    ArcadeControls arcadeControls;
    public Vector2 movementInput;
    public float xInput;
    public float yInput;
    public Vector2 CursorPosition;
    public Vector2 JoystickPosition;

    public bool anyInput = false;
    public bool Firing = false;



    private void OnEnable()
    {
        if (arcadeControls == null)
        {
            arcadeControls = new ArcadeControls();
            // Each field changes only when its action is performed; otherwise it keeps its last
            // value.
            arcadeControls.Inputs.Movement.performed += i => movementInput = i.ReadValue<Vector2>();
            arcadeControls.Inputs.Mouse.performed += i => CursorPosition = i.ReadValue<Vector2>();
            arcadeControls.Inputs.RightJoy.performed += i => JoystickPosition = i.ReadValue<Vector2>();

            arcadeControls.Inputs.Firing.performed += i => Firing = i.ReadValueAsButton();


            arcadeControls.Inputs.Any.performed += i => anyInput = i.ReadValueAsButton();
        }
        arcadeControls.Enable();
    }

    private void OnDisable()
    {
        arcadeControls.Disable();
    }

    void Update()
    {
        // Splits the stored movement vector into separate axis fields once per frame.
        xInput = movementInput.x; yInput = movementInput.y;
    }
}
