using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// While the level text box is active, initialButton is forced as the selected UI object every
/// frame, so navigation starts from it.
/// </summary>
public class LevelScript : MonoBehaviour
{
    public GameObject LevelTextBox;
    public GameObject initialButton;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (LevelTextBox.activeInHierarchy == true)
        {
            EventSystem.current.SetSelectedGameObject(initialButton);
        }

    }
}
