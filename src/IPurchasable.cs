/*
 * Base for purchasable objects: it holds the prompt text, price and bind labels, and Awake fetches
 * PlayerInput from the Player-tagged object, which must exist by then.
 */
using UnityEngine;
using UnityEngine.InputSystem;

[System.Serializable]
public class IPurchasable : MonoBehaviour
{
    protected PlayerInput PlayerInput;

    [Header("UI Purchasable Variables")]
    [TextArea]
    public string UIText;
    public float CostToBuy;
    public string KeyboardInteractBind;
    public string GamepadInteractBind;

    private void Awake()
    {
        PlayerInput = GameObject.FindWithTag("Player").GetComponent<PlayerInput>();
    }
}
