/*
 * Spins a key pickup every physics step. When the player touches it, it adds a key to the player,
 * advances the objective counter if that tracker is collecting keys, records the pickup in stats,
 * plays its sound and destroys itself.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class RotateScript : MonoBehaviour
{
    public float xRot;
    public float yRot;
    public float zRot;

    private ObjTrackerCollision quest;
    private Player playerScript;

    // Start is called before the first frame update
    void Awake()
    {
        // Awake expects an ObjTrackerCollision in the scene and a tagged Player before any trigger
        // can fire.
        quest = FindObjectOfType<ObjTrackerCollision>();
        playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    void FixedUpdate()
    {
        this.gameObject.transform.Rotate(xRot, yRot, zRot);
    }

    void OnTriggerEnter(Collider other)
    {

        if(other.gameObject.tag == "Player")
        {
            if (quest.keysCollected)
            {
                // The counter text is rebuilt from the incremented value.
                quest.keyCurrent += 1;
                quest.keyCount.text = "" + quest.keyCurrent;
                // The objective sound plays only when the count exactly reaches the total, so keys
                // beyond it make no objective sound.
                if (quest.keyCurrent == quest.keyTotalNumber)
                {
                    AkSoundEngine.PostEvent("Play_OBJSound", gameObject);
                }
            }
            // Gates only check how many entries this list has, so each pickup adds one entry.
            playerScript.keys.Add(true);
            JsonStatsManager.instance.AddKey();
            AkSoundEngine.PostEvent("Play_Key", gameObject);
            // Destroy is deferred to the end of the frame, after the sound has been posted.
            Destroy(this.gameObject);
        }
    }
}
