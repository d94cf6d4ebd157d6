using UnityEngine;

/// <summary>
/// Clears SaveGame's isPlayingDial in Awake so a scene never starts believing dialogue is still
/// playing; SaveGame.instance must already exist.
/// </summary>
public class DialogueManager : MonoBehaviour
{
    
    void Awake()
    {
        SaveGame.instance.isPlayingDial = false;
    }

     void Update()
    {
        
    }
}
