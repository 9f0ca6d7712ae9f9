/*
 * The player's input actions, in the shape of the class Unity generates from an input actions
 * asset: one map, Player, read by Inputs. Keyboard and mouse, or a gamepad.
 */
using UnityEngine.InputSystem;

public class PlayerControls
{
    public PlayerActions Player = new PlayerActions();
    public void Enable() => Player.map.Enable();
    public void Disable() => Player.map.Disable();

    public class PlayerActions
    {
        public InputActionMap map = new InputActionMap("Player");
        public InputAction Movement, Look, Fire, Interact, Reload, Sprint, Pause;

        public PlayerActions()
        {
            Movement = map.AddAction("Movement", "<Gamepad>/leftStick");
            Movement.AddCompositeBinding("2DVector").With("Up", "<Keyboard>/w").With("Down", "<Keyboard>/s").With("Left", "<Keyboard>/a").With("Right", "<Keyboard>/d");
            Look = map.AddAction("Look", "<Mouse>/delta").AddBinding("<Gamepad>/rightStick");
            Fire = map.AddAction("Fire", "<Mouse>/leftButton").AddBinding("<Gamepad>/rightTrigger");
            Interact = map.AddAction("Interact", "<Keyboard>/e").AddBinding("<Gamepad>/buttonWest");
            Reload = map.AddAction("Reload", "<Keyboard>/r").AddBinding("<Gamepad>/buttonNorth");
            Sprint = map.AddAction("Sprint", "<Keyboard>/leftShift").AddBinding("<Gamepad>/leftStickPress");
            Pause = map.AddAction("Pause", "<Keyboard>/escape").AddBinding("<Gamepad>/start");
        }
    }
}
