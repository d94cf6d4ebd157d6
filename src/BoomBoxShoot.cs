/*
 * Tracks whether the player is inside this trigger, setting playerInPushArea on the parent
 * BaseMobScript to true on entry and false on exit.
 */
using UnityEngine;

public class BoomBoxShoot : MonoBehaviour
{
    BaseMobScript mobScript;
    void Start()
    {
        mobScript = GetComponentInParent<BaseMobScript>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            mobScript.playerInPushArea = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            mobScript.playerInPushArea = false;
        }
    }
}
