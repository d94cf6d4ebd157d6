// Stand-in for UnityEngine.InputSystem.PlayerInput (Unity's Input System): reports the control scheme the host set; onControlsChanged fires when it changes.
using System;

namespace UnityEngine.InputSystem
{
    public class PlayerInput : MonoBehaviour
    {
        public event Action<PlayerInput> onControlsChanged;

        public string currentControlScheme { get { return StandIn.Devices.controlScheme; } }

        internal void StandInControlsChanged()
        {
            if (onControlsChanged != null) onControlsChanged(this);
        }
    }
}
