/*
 * The mini-game's input actions, in the shape of the class Unity generates from an input actions
 * asset: one map, Inputs, read by ArcadeInputs. Its actions are pass-through, so a release is
 * performed too, with the value back at zero.
 */
using UnityEngine.InputSystem;

public class ArcadeControls
{
    public InputsActions Inputs = new InputsActions();
    public void Enable() => Inputs.map.Enable();
    public void Disable() => Inputs.map.Disable();

    public class InputsActions
    {
        public InputActionMap map = new InputActionMap("Inputs");
        public InputAction Movement, Mouse, RightJoy, Firing, Any;

        public InputsActions()
        {
            Movement = map.AddAction("Movement", "<Gamepad>/leftStick");
            Movement.AddCompositeBinding("2DVector").With("Up", "<Keyboard>/w").With("Down", "<Keyboard>/s").With("Left", "<Keyboard>/a").With("Right", "<Keyboard>/d");
            Mouse = map.AddAction("Mouse", "<Mouse>/position");
            RightJoy = map.AddAction("RightJoy", "<Gamepad>/rightStick");
            Firing = map.AddAction("Firing", "<Mouse>/leftButton").AddBinding("<Gamepad>/rightTrigger");
            // Any key, or any of the gamepad's buttons.
            Any = map.AddAction("Any", "<Keyboard>/anyKey").AddBinding("<Gamepad>/buttonSouth").AddBinding("<Gamepad>/buttonEast")
                .AddBinding("<Gamepad>/buttonWest").AddBinding("<Gamepad>/buttonNorth").AddBinding("<Gamepad>/start");
        }
    }
}
