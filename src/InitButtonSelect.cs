using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Gives menu navigation with keyboard or gamepad a starting selection.
/// </summary>
public class InitButtonSelect : MonoBehaviour
{
    EventSystem EventSystem;
    public Button ButtonToSelect;

    // Start is called before the first frame update
    void Start()
    {
        EventSystem = FindObjectOfType<EventSystem>();
        EventSystem.SetSelectedGameObject(ButtonToSelect.gameObject);
    }
}
