/*
 * Shows floating score popups: it clones the gui_Text template under spawnPos, colours it and sets
 * "+amount" or "-amount", then destroys it after 0.8 seconds through Die.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SurvScoreChange : MonoBehaviour
{
    public Color increaseScoreColor;
    public Color decreaseScoreColor;
    public Transform gui_Text;
    public Transform spawnPos;
    void Start()
    {
    }

    public void Increase_Score(float amount)
    {
        Transform instance = Instantiate(gui_Text, spawnPos.position, spawnPos.rotation);
        // Setting Transform.parent keeps the world position, so the clone starts at spawnPos and
        // then moves with it.
        instance.transform.parent = spawnPos.transform;
        // The template may be inactive, so the clone is activated explicitly.
        instance.gameObject.SetActive(true);
        instance.GetComponent<TextMesh>().color = increaseScoreColor;
        // Uses float's default ToString, so 10 shows as "+10" and 2.5 as "+2.5".
        instance.GetComponent<TextMesh>().text = "+" + amount;
        StartCoroutine(Die(instance.gameObject, 0.8f));
    }

    public void Decrease_Score(float amount)
    {
        Transform instance = Instantiate(gui_Text, spawnPos.position, spawnPos.rotation);
        instance.transform.parent = spawnPos.transform;
        instance.gameObject.SetActive(true);
        instance.GetComponent<TextMesh>().color = decreaseScoreColor;
        instance.GetComponent<TextMesh>().text = "-" + amount;
        StartCoroutine(Die(instance.gameObject, 0.8f));
    }

    /// <summary>
    /// Waits the given seconds, then destroys the popup.
    /// </summary>
    public IEnumerator Die(GameObject obj, float time)
    {
        yield return new WaitForSeconds(time);
        Destroy(obj);
        StopCoroutine(Die(obj, time));
        yield return null;
    }
}
