// Stand-in for the devices (host API): feeds the Input System's enabled actions and the legacy Input; a call made between frames is seen during the next frame (triggered and GetKeyDown hold for frameCount + 1 only).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

namespace StandIn
{
    public static class Devices
    {
        internal static readonly List<InputAction> enabledActions = new List<InputAction>();
        internal static string controlScheme = "Keyboard";

        // A button press: started, then performed (a release-only action like Shoot gets only started).
        public static void Perform(string map, string action)
        {
            foreach (var a in Find(map, action)) a.Press();
        }

        // A button release: canceled (a release-only action like Shoot is performed here).
        public static void Release(string map, string action)
        {
            foreach (var a in Find(map, action)) a.Release();
        }

        // A value (Move, FireDirection1/2): stored, then performed; ReadValue returns it.
        public static void Perform(string map, string action, Vector2 value)
        {
            foreach (var a in Find(map, action)) a.SetValue(value);
        }

        public static void SetControlScheme(string scheme)
        {
            if (scheme == controlScheme) return;
            controlScheme = scheme;
            foreach (var p in Object.FindObjectsOfType<PlayerInput>()) p.StandInControlsChanged();
        }

        public static void SetGamepad(Gamepad gamepad) { Gamepad.current = gamepad; }

        public static void PressKey(KeyCode key) { Input.keyDownFrame[key] = Time.frameCount + 1; }
        public static void SetAxis(string axisName, float value) { Input.axes[axisName] = value; }
        public static void SetMousePosition(Vector3 position) { Input.mousePositionValue = position; }

        static List<InputAction> Find(string map, string action)
        {
            return enabledActions.FindAll(a => a.name == action && (a.actionMap == null ? map == null : a.actionMap.name == map));
        }

        internal static void StandInReset()
        {
            enabledActions.Clear();
            controlScheme = "Keyboard";
            Gamepad.current = null;
            Input.keyDownFrame.Clear();
            Input.axes.Clear();
            Input.mousePositionValue = Vector3.zero;
        }
    }
}
