/*
 * Reveals the TextMeshPro text on this object one character at a time, waiting delay seconds after
 * each. It captures the full text when the object is enabled and again on every advance-dialogue
 * event from GameEvents, restarting the reveal each time. The subscription is added in Start and
 * removed in OnDestroy.
 */
using System.Collections;
using TMPro;
using UnityEngine;
public class TypewriterEffect : MonoBehaviour
{
    public float delay = 0.1f;
    private string fullText;
    private string currentText = "";
    private void Start()
    {
        GameEvents.current.OnAdvanceDialogue += CallShowText;
    }
    private void OnDestroy()
    {
        GameEvents.current.OnAdvanceDialogue -= CallShowText;
    }

    private void OnEnable()
    {
        fullText = GetComponent<TextMeshProUGUI>().text;
        StartCoroutine(ShowText());
    }
    public void CallShowText()
    {
        // Advance events are ignored while this component is disabled. The text held now is the
        // next line to reveal.
        if (enabled)
        {
            fullText = GetComponent<TextMeshProUGUI>().text;
            StopAllCoroutines();
            StartCoroutine(ShowText());
        }
    }

    IEnumerator ShowText()
    {
        for (int i = 0; i < fullText.Length; i++)
        {
            // Example: the text "Hi" shows "H", then "Hi", which takes two delays.
            currentText = fullText.Substring(0, i + 1);
            GetComponent<TextMeshProUGUI>().text = currentText;
            yield return new WaitForSeconds(delay);
        }
        currentText = "";
        fullText = "";
        StopAllCoroutines();
    }
}
