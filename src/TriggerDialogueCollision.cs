/*
 * Starts the assigned conversation through the shared GameEvents instance when a Player-tagged
 * collider enters this trigger. If the conversation should only trigger once, it also disables
 * this object's first Collider.
 */
using UnityEngine;

public class TriggerDialogueCollision : MonoBehaviour
{
    [Header("Triggers Convo After Player Collision")]
    public ConversationData ConvoToTrigger;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            Debug.Log("Trigger");
            GameEvents.current.TriggerConvorsation(ConvoToTrigger);
            Debug.Log("Trigger");
            if (ConvoToTrigger.ShouldTriggerOnce)
            {
                GetComponent<Collider>().enabled = false;
            }
        }
    }
}
