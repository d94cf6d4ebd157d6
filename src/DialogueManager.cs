using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Clears SaveGame's isPlayingDial in Awake so a scene never starts believing dialogue is still
/// playing; SaveGame.instance must already exist. Runs each conversation a TriggerDialogueCollision
/// zone raises: one line every lineTime seconds, then the box closes.
/// </summary>
public class DialogueManager : MonoBehaviour
{
    public TextMeshProUGUI speakerName;
    public Image portrait;
    public TextMeshProUGUI dialogueText;
    public DialogueAnimator dialogueAnimator;
    public float lineTime = 5f;
    
    void Awake()
    {
        SaveGame.instance.isPlayingDial = false;
    }

    void Start()
    {
        GameEvents.current.OnTriggerConversation += StartConversation;
    }

    void StartConversation(ConversationData conversation)
    {
        StartCoroutine(Conversation(conversation));
    }

    IEnumerator Conversation(ConversationData conversation)
    {
        Player playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        if (conversation.ShouldLockControls)
        {
            playerScript.lockControls = true;
        }
        dialogueAnimator.FadeInUP();
        foreach (Line line in conversation.lines)
        {
            speakerName.text = line.character.FullName;
            portrait.sprite = line.character.Portrait;
            dialogueText.text = line.text;
            // The TypewriterEffect on dialogueText reveals the line just set.
            GameEvents.current.AdvanceDialogueEvent();
            yield return new WaitForSeconds(lineTime);
        }
        dialogueAnimator.PortraitLeftUIAnimator.SetBool("_FadeInUp", false);
        dialogueAnimator.TextLeftUIAnimator.SetBool("_FadeInUp", false);
        if (conversation.ShouldLockControls)
        {
            playerScript.lockControls = false;
        }
    }

     void Update()
    {
        
    }
}
