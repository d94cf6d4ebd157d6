using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Selects a menu button on the first vertical input, so mouse users start with nothing
/// highlighted.
/// </summary>
public class SelectInputs : MonoBehaviour
{
    public EventSystem eventSystem;
    public GameObject selectedObject;

    private bool buttonSelected;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Raw axis is -1, 0 or 1, so any up or down press triggers selection once.
        if(Input.GetAxisRaw("Vertical") != 0 && buttonSelected == false)
        {
            eventSystem.SetSelectedGameObject(selectedObject);
            buttonSelected = true;
        }
    }

    private void OnDisable()
    {
        // Resetting here lets the next enable select the button again on its first vertical input.
        buttonSelected = false;

    }
}
