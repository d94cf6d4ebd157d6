using UnityEngine;

public class DialogueAnimator : MonoBehaviour
{

    public Animator PortraitLeftUIAnimator;
    public Animator TextLeftUIAnimator;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Sets _FadeInUp on both the portrait and text animators; nothing here clears it.
    /// </summary>
    public void FadeInUP()
    {
        PortraitLeftUIAnimator.SetBool("_FadeInUp", true);
        TextLeftUIAnimator.SetBool("_FadeInUp", true);
    }
}
