/*
 * Sets an Image's sprite to match the active input device, so prompts show keyboard or controller
 * icons. ChangeUI runs when PlayerInput reports a controls change, and Update also calls it every
 * tickrate seconds.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.DualShock;
using UnityEngine.InputSystem.XInput;
using UnityEngine.InputSystem.Switch;

public class InputStringChange : MonoBehaviour
{
    public PlayerInput InputScript;

    public Image StringToChange;

    public Sprite XboxBind;

    public Sprite KeyboardBind;

    public Sprite PS4Bind;

    public Sprite GamePadBind;

    public Sprite SwitchBind;
    private float tickrate = 0.2f;
    private float tick = 0f;

    void Start()
    {
        // The handler passes the PlayerInput that raised the event straight to ChangeUI.
        InputScript.onControlsChanged += InputScript_onControlsChanged;
        Debug.Log("TestLine");
    }
    private void InputScript_onControlsChanged(PlayerInput input)
    {
        Debug.Log("CHange uinput");
        ChangeUI(input);
    }

    public void ChangeUI(PlayerInput input)
    {
        // The keyboard scheme wins; otherwise checks specific controller types before the general
        // scheme. When no gamepad is connected, Gamepad.current is null, every type check fails,
        // and the scheme decides the icon.
        if (input.currentControlScheme == "Keyboard")
        {
            // This branch reaches the Image through GetComponent, while the other branches set the
            // sprite on the field directly.
            StringToChange.GetComponent<Image>().sprite = KeyboardBind;
        }
        else if (Gamepad.current is DualShock4GamepadHID) {
            StringToChange.GetComponent<Image>().sprite = PS4Bind;
        }
        else if (Gamepad.current is XInputController)
        {
            StringToChange.sprite = XboxBind;
        }
        else if (Gamepad.current is SwitchProControllerHID)
        {
            StringToChange.sprite = SwitchBind;
        }
        else if (input.currentControlScheme == "Gamepad")
        {
            StringToChange.sprite = GamePadBind;
        }
    }
    private void Update()
    {
        {
            tick += Time.deltaTime;
            // tick is reset to zero, not reduced, so any time beyond tickrate is dropped.
            if (tick >= tickrate)
            {
                ChangeUI(InputScript);
                tick = 0f;
            }
        }
    }
}
