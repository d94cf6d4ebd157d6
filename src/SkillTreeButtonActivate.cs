using UnityEngine;

/// <summary>
/// Shows or hides both skill tree buttons once at start, depending on SaveGame.instance.saveSlot1.
/// </summary>
public class SkillTreeButtonActivate : MonoBehaviour
{
    public GameObject button;
    public GameObject button2;
       
    // Start is called before the first frame update
    void Start()
    {
        // Checked only in Start, so a later change to saveSlot1 has no effect until the object is
        // created again.
        if (SaveGame.instance.saveSlot1)
        {
            button.SetActive(true);
            button2.SetActive(true);
        }
        else
        {
            button.SetActive(false);
            button2.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
