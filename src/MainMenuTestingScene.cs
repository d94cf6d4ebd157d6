/*
 * Shows the level-select canvas in any frame where the LevelSelect input action fires. The input
 * actions are created in Awake and are enabled and disabled along with this component.
 */
using UnityEngine;

public class MainMenuTestingScene : MonoBehaviour
{
    private PlayerInputActions inputAction;
    public GameObject levelSelectCanvas;

    
    void Awake()
    {
        inputAction = new PlayerInputActions();
    }

    void Update()
    {
        if (inputAction.PlayerControls.LevelSelect.triggered)
        {
            levelSelectCanvas.SetActive(true);
        }
    }
    
    void OnEnable()
    {
        inputAction.Enable();
    }

    void OnDisable()
    {
        inputAction.Disable();
    }
}
