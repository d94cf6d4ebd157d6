/*
 * Keeps this object's collider disabled until levelsDone[24] is true, then enables it each frame
 * while dial2 is still false.
 */
using UnityEngine;

public class EndGameDialogue : MonoBehaviour
{
    public BoxCollider Collider;
    void Start()
    {
        Collider.enabled = false;
    }
    void Update()
    {
        if (!SaveGame.instance.dial2)
        {
            if (SaveGame.instance.levelsDone[24])
            {
                Collider.enabled = true;
            }
        }

    }
}
