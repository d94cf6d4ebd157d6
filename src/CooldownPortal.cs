using System.Collections;
using UnityEngine;

/// <summary>
/// Portal that teleports after a delay, then puts both ends on a shared cooldown with a floating
/// countdown.
/// </summary>
public class CooldownPortal : Portal
{
    [Header("Required Scriptable Object")]
    public CooldownPortalSettings CooldownPortalSettings;
    public TextMesh FloatingCooldownText;

    //Whether it is a one way or two way portal
    public bool TwoWay;

    private void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Waits TeleportDelay seconds before teleporting, so the player can leave the trigger during
    /// the delay and still be moved.
    /// </summary>
    IEnumerator TeleportBuffer(float delay , GameObject obj)
    {
        yield return new WaitForSeconds(delay);
        Teleport(obj);
        StopCoroutine(TeleportBuffer(delay,obj));
        yield return null;
    }

    IEnumerator StartCountdown(float cooldown, TextMesh text)
    {
        Debug.Log("StartingTextCd");
        if (!text.gameObject.activeSelf)
        {
            text.gameObject.SetActive(true);
        }
        
        // Counts down in whole seconds; a cooldown of 2.5 shows 2.5 then 1.5 then 0.5, and
        // re-enables after three seconds.
        while (cooldown > 0)
        {
            text.text = cooldown + "";
            yield return new WaitForSeconds(1f);
            cooldown -= 1f;
        }

        // The portal is re-enabled only when the countdown finishes.
        Enable();
        text.gameObject.SetActive(false);
        StopCoroutine(StartCountdown(cooldown,text));
        yield return null;
    }


    public override void Teleport(GameObject obj)
    {
        //position the player
        obj.transform.position = EndLocation.position;

        //gets the end location portals cooldown script      
        var endPortal = EndLocation.GetComponent<CooldownPortal>() ?? throw new System.NullReferenceException("End Location threw null reference attemping to access the end portal script");


        //local variable for cooldown time;
        float cooldownTime = CooldownPortalSettings.PortalCooldown;

        //calling the cooldown method for both portals
        StartCoroutine(StartCountdown(cooldownTime, FloatingCooldownText));
        // The end portal runs its own countdown, so its cooldown keeps going even if this portal
        // is destroyed.
        endPortal.StartCoroutine(endPortal.StartCountdown(cooldownTime, endPortal.FloatingCooldownText));


        //disables the interactability of the portal for both ends
        Disable();
        endPortal.Disable();


        // One-way portals destroy themselves and their parent after one use; the end portal still
        // re-enables after its cooldown.
        if (!TwoWay)
        {
            //destroys the parent object for the portal.
            Destroy(gameObject.transform.parent.gameObject);
            Destroy(this.gameObject);
        }
    }

    public override void OnTriggerEnter(Collider other)
    {
        // Only the player can use the portal, and only while portalEnabled is set.
        if (portalEnabled && other.CompareTag("Player"))
        {
            Debug.Log("TP");
            Disable();
            StartCoroutine(TeleportBuffer(CooldownPortalSettings.TeleportDelay,other.gameObject));            
        }
    }


}
