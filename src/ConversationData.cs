/*
 * Editor-created asset describing one conversation: its ordered lines, plus flags for locking
 * controls and triggering once.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Convorsation", menuName = "Dialogue/New Conversation")]
public class ConversationData : ScriptableObject
{
    [Header("Specific Convorsation Variables (Read Mouseover)")]
    [Tooltip("Lock Controls During Convorsation?")]
    public bool ShouldLockControls;
    /// <summary>
    /// TriggerDialogueCollision reads this and disables its own collider after the first trigger.
    /// </summary>
    [Tooltip("Only Trigger Dialogue Sequence Once")]
    public bool ShouldTriggerOnce;

    [Header("Generic Convorsation Variables")]
    public Line[] lines;
}
