/*
 * Sits on a child of a BuffPad: while a Player-tagged collider is inside, it marks the player as
 * on that pad, points their target at it and refreshes and shows the prompt; leaving hides the
 * prompt and clears both.
 */
using UnityEngine;

public class BuffPadTrigger : MonoBehaviour
{
    public UIManager uiManager;
    private BuffPad thisPad;

    private void Start()
    {
        thisPad = this.transform.parent.gameObject.GetComponent<BuffPad>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.GetComponent<Player>().inSurvBuffPad = true;
            other.GetComponent<Player>().targetBuffPad = thisPad;
            thisPad.SetKeybindAndUI();
            uiManager.DisplayUI(thisPad.UIText);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            uiManager.DisableUI();
            other.GetComponent<Player>().inSurvBuffPad = false;
            other.GetComponent<Player>().targetBuffPad = null;
        }
    }
}
