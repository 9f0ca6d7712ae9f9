// Stand-in for Unity's Input System: pass-through actions bound to control paths such as
// "<Gamepad>/leftStick" or "<Keyboard>/e". The host sets a control's value with InputSystem.Set;
// each enabled action bound to it is performed with the new value, on release too.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.InputSystem
{
    public class InputDevice { }
    public class Keyboard : InputDevice { }
    public class Mouse : InputDevice { }
    public class Gamepad : InputDevice { }

    public class InputControl
    {
        public string path;
        public InputDevice device;
    }

    public static class InputSystem
    {
        public static Dictionary<string, Vector2> values = new Dictionary<string, Vector2>();
        internal static List<InputAction> enabled = new List<InputAction>();
        static Dictionary<string, InputDevice> devices = new Dictionary<string, InputDevice>
            { ["<Keyboard>"] = new Keyboard(), ["<Mouse>"] = new Mouse(), ["<Gamepad>"] = new Gamepad() };

        internal static float Read(string path) => values.TryGetValue(path, out var v) ? v.x : 0;

        // Sets a control and holds it until set again; a key also sets "<Keyboard>/anyKey".
        public static void Set(string path, Vector2 value)
        {
            values[path] = value;
            var control = new InputControl { path = path, device = devices[path.Substring(0, path.IndexOf('/'))] };
            foreach (var action in enabled.ToArray()) action.Changed(control, value);
            if (control.device is Keyboard && path != "<Keyboard>/anyKey")
                Set("<Keyboard>/anyKey", new Vector2(values.Any(v => v.Key.StartsWith("<Keyboard>/") && v.Key != "<Keyboard>/anyKey" && v.Value.x >= 0.5f) ? 1 : 0, 0));
        }
    }

    public class InputActionMap
    {
        public string name;
        List<InputAction> actions = new List<InputAction>();
        public InputActionMap(string name) { this.name = name; }
        public InputAction AddAction(string name, string binding = null)
        {
            var action = new InputAction(name, binding);
            actions.Add(action);
            return action;
        }
        public void Enable() => actions.ForEach(a => a.Enable());
        public void Disable() => actions.ForEach(a => a.Disable());
    }

    public class InputAction
    {
        public string name;
        List<string> bindings = new List<string>();
        List<CompositeSyntax> composites = new List<CompositeSyntax>();
        public event Action<CallbackContext> performed;

        public InputAction(string name = null, string binding = null)
        {
            this.name = name;
            if (binding != null) bindings.Add(binding);
        }
        public InputAction AddBinding(string path)
        {
            bindings.Add(path);
            return this;
        }
        /// <summary>
        /// The composite argument is ignored here: every composite reads as a 2D vector of Up,
        /// Down, Left and Right parts, whereas Unity builds the composite type that the string
        /// names.
        /// </summary>
        public CompositeSyntax AddCompositeBinding(string composite)
        {
            var c = new CompositeSyntax();
            composites.Add(c);
            return c;
        }
        public void Enable()
        {
            if (!InputSystem.enabled.Contains(this)) InputSystem.enabled.Add(this);
        }
        public void Disable() => InputSystem.enabled.Remove(this);

        internal void Changed(InputControl control, Vector2 value)
        {
            // performed fires on every change of a bound control, including a release to zero.
            // Unity's default Value actions report a release through a canceled event instead, and
            // this stub has no such event.
            if (bindings.Contains(control.path)) performed?.Invoke(new CallbackContext { control = control, value = value });
            foreach (var c in composites)
                if (c.parts.ContainsValue(control.path)) performed?.Invoke(new CallbackContext { control = control, value = c.Read() });
        }

        public struct CallbackContext
        {
            public InputControl control;
            internal Vector2 value;
            public T ReadValue<T>() where T : struct => (T)(typeof(T) == typeof(float) ? value.x : (object)value);
            public bool ReadValueAsButton() => value.x >= 0.5f;
        }
    }

    // A 2D vector made of Up, Down, Left and Right buttons, normalized as Unity's digital mode does.
    public class CompositeSyntax
    {
        internal Dictionary<string, string> parts = new Dictionary<string, string>();
        public CompositeSyntax With(string name, string binding)
        {
            parts[name] = binding;
            return this;
        }
        internal Vector2 Read()
        {
            float Part(string name) => parts.TryGetValue(name, out var path) ? InputSystem.Read(path) : 0;
            var v = new Vector2(Part("Right") - Part("Left"), Part("Up") - Part("Down"));
            return v.magnitude > 1 ? v / v.magnitude : v;
        }
    }
}
