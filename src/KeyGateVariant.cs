/*
 * Works like the single-key gate but needs three or more keys. When enough keys are held, it also
 * enables every BoxCollider on DialogueBox. Entering uses up all keys and destroys the gate.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class KeyGateVariant : MonoBehaviour
{
    public bool canOpen;
    Player thePlayer;
    GameObject player;

    BoxCollider boxCollider;
    public GameObject DialogueBox;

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
        // The gate opens at more than 2 keys, so 3 keys open it and 2 do not.
        if (thePlayer.keys.Count > 2)
        {
            canOpen = true;
            boxCollider.isTrigger = true;
            // These colliders are enabled here but never disabled in this class, so they stay on
            // even if keys are lost later.
            BoxCollider[] boxColliders = DialogueBox.GetComponents<BoxCollider>();
            foreach(BoxCollider collider in boxColliders)
            {
                collider.enabled = true;
            }
        }
        else
        {
            canOpen = false;
            boxCollider.isTrigger = false;
        }

    }
    private void OnTriggerEnter(Collider other)
    {
        // This check reads the key count directly, using the same more-than-2 rule that sets
        // canOpen.
        if (other.gameObject.tag == "Player" && thePlayer.keys.Count > 2)
        {
            for (var i = thePlayer.keys.Count - 1; i >= 0; i--)
            {
                thePlayer.keys.RemoveAt(i);
            }

            Destroy(this.gameObject);
        }
    }
}
