/*
 * Child trigger of a SurvivalDoor. When the player enters, it refreshes the door's prompt, shows
 * it through the door's UIManager and stores the door on the Player. When the player leaves, it
 * hides the prompt and clears those Player fields.
 */
using UnityEngine;

public class SurvDoorTrigger : MonoBehaviour
{
    private UIManager uIManager;
    private SurvivalDoor thisDoor;

    // Start is called before the first frame update
    void Start()
    {
        // Reads uiManager from the parent SurvivalDoor, which sets it in Awake; Awake runs before
        // any Start, so it is ready here.
        uIManager = transform.parent.GetComponent<SurvivalDoor>().uiManager;
        thisDoor = transform.parent.gameObject.GetComponent<SurvivalDoor>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            thisDoor.SetKeybindAndUI();
            uIManager.DisplayUI(thisDoor.UIText);
            other.GetComponent<Player>().inSurvDoorwayTrigger = true;
            other.GetComponent<Player>().targetSurvDoorway = transform.parent.gameObject;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            uIManager.DisableUI();
            other.GetComponent<Player>().inSurvDoorwayTrigger = false;
            other.GetComponent<Player>().targetSurvDoorway = null;
        }
    }

}
