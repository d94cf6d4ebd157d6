/*
 * Each time the object is enabled, fades an attached Image and then an attached TextMeshPro text
 * from startingColor toward endAlphaValue, adding FadeInSpeed/100 to alpha every 0.05 seconds.
 * Afterwards, if an Animator is attached, it waits one length of the current state on layer 0 and
 * then disables the animator.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class FadeInUI : MonoBehaviour
{
    public Color startingColor;
    public float endAlphaValue;
    [TextArea]
    public string Notes = "Starts fading from the starting color to the end value based on the speed :)";
    public float FadeInSpeed;

    void OnEnable()
    {
        StartCoroutine(FadeIn());
    }
    public IEnumerator FadeIn()
    {
        Image img;
        TextMeshProUGUI text;

        if (TryGetComponent(out img))
        {
            img.color = startingColor;
            // Example: FadeInSpeed 5 adds 0.05 alpha per step, so a fade from 0 to 1 takes about
            // 20 steps, roughly one second.
            while (img.color.a <= endAlphaValue)
            {
                img.color += new Color(0, 0, 0, (FadeInSpeed / 100));
                yield return new WaitForSeconds(0.05f);
            }
        }
        if (TryGetComponent(out text))
        {
            text.color = startingColor;
            while (text.color.a < endAlphaValue)
            {
                text.color += new Color(0, 0, 0, (FadeInSpeed / 100));
                yield return new WaitForSeconds(0.05f);
            }
        }
        Animator anim;
        if (TryGetComponent(out anim))
        {
            yield return new WaitForSeconds(anim.GetCurrentAnimatorStateInfo(0).length);
            anim.enabled = false;
        }

        StopAllCoroutines();
        yield return null;
    }
}
