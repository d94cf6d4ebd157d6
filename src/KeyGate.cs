/*
 * Blocks the path with a solid collider until the player holds at least one key, then makes that
 * collider a trigger. Walking through clears every key, destroys the gate and deactivates each
 * object in Spawner. Update checks the key count every frame, so the gate turns solid again if the
 * keys are gone.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class KeyGate : MonoBehaviour
{
    public bool canOpen;
    Player thePlayer;
    GameObject player;

    BoxCollider boxCollider;

    public List<GameObject> Spawner;


    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        thePlayer = player.GetComponent<Player>();
        boxCollider = GetComponent<BoxCollider>();
        canOpen = false;
        boxCollider.isTrigger = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (thePlayer.keys.Count > 0)
        {
            canOpen = true;
            // While the collider is a trigger, the player passes through it and OnTriggerEnter
            // fires.
            boxCollider.isTrigger = true;
        }
        else
        {
            canOpen = false;
            boxCollider.isTrigger = false;
        }

    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            if (canOpen == true)
            {
                // Clearing from the end avoids shifting items, and the gate uses up all keys held,
                // not just one.
                for (var i = thePlayer.keys.Count - 1; i >= 0; i--)
                {
                    thePlayer.keys.RemoveAt(i);
                }

                // Destroy takes effect at the end of the frame, so the loop below still runs.
                Destroy(this.gameObject);

                foreach (GameObject toDisable in Spawner)
                {
                    toDisable.SetActive(false);
                }
            }
        }
    }
}
