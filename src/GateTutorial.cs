/*
 * Every checkTimer seconds, removes destroyed or inactive enemies from its list. When the list is
 * empty, it plays a one-time dialogue line and disables itself. The coroutine keeps running after
 * enabled becomes false, because disabling a component does not stop its coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using TMPro;

public class GateTutorial : MonoBehaviour
{
    public List<GameObject> enemies;
    public float checkTimer = 1;

    private float internalCheckTimer;

    public Animator DialogueBox;
    public Animator ActiveBox;
    public TextMeshProUGUI names;
    public TextMeshProUGUI dialogue;
    public GameObject imgLogan;

    void Start()
    {
        internalCheckTimer = checkTimer;
    }

    void Update()
    {
        internalCheckTimer -= Time.deltaTime;

        if (internalCheckTimer <= 0)
        {
            for (int i = 0; i < enemies.Count; i++)
            {
                if (enemies[i] == null || !enemies[i].activeSelf)
                {
                    // Decrementing i keeps the index on the element that moved into the removed
                    // slot.
                    enemies.RemoveAt(i--);
                }
            }
            // If the list starts empty, the line plays on the first check.
            if (enemies.Count == 0)
            {
                StartCoroutine("Dialogue");
                // Disabling the component stops Update, so the dialogue is started only once.
                enabled = false;
            }
            internalCheckTimer = checkTimer;
        }
    }

    /// <summary>
    /// Logan's line for the cleared gate, shown for 3.5 seconds, as TutorialSpawners shows its own.
    /// </summary>
    IEnumerator Dialogue()
    {
        DialogueBox.SetBool("IsUp", true);
        ActiveBox.SetBool("IsUp", true);
        imgLogan.SetActive(true);
        names.text = "Logan";
        dialogue.text = "Nice Work!";
        AkSoundEngine.PostEvent("TutorialLine_05", gameObject);
        // The UI is cleared in the same order it was raised.
        yield return new WaitForSeconds(3.5f);
        names.text = "";
        dialogue.text = "";
        imgLogan.SetActive(false);
        DialogueBox.SetBool("IsUp", false);
        ActiveBox.SetBool("IsUp", false);
    }
}
