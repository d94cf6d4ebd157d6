/*
 * Runs a mystery box as a timed chain of states kept in a shared MysteryBoxData asset: a purchase
 * starts rolling, then a swap prompt, then repositioning, then back to idle. Game events drive it:
 * buying the box starts the chain, a scene reload forces idle, and taking the skill box hands over
 * the rolled perk. The trigger enter and exit handlers track which player stands at the box, and
 * Update copies the current state onto that player's flags each frame. Each state coroutine starts
 * the next one after its wait, so the durations in the data asset set the pacing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StateManager : MonoBehaviour
{
    public MysteryBoxData SOBoxData;
    public PlayerPerksData SOPlayerPerks;
    public string UIText;

    bool isActive;
    Player player;
    Buff rolledPerk;

    void Start()
    {
        isActive = false;
        // GameEvents.current must already exist when Start runs, because its events are subscribed
        // to directly.
        GameEvents.current.OnBuyMysteryBox += BeginSequence;
        GameEvents.current.OnReloadScene += ForceReset;
        GameEvents.current.OnGetSkillBox += GivePerk;
    }

    // While the player stands at the box, an idle box can be bought and an offered perk taken.
    void Update()
    {
        if (player != null)
        {
            player.inMysteryBox = SOBoxData.GetCurrentState() == MysteryBoxData.States.Idle;
            player.isBoxOpen = SOBoxData.GetCurrentState() == MysteryBoxData.States.PromtSwap;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            player = other.GetComponent<Player>();
            GameEvents.current.DisplayPurchaseUI(UIText);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            GameEvents.current.DisablePurchaseUI();
            // The flags are cleared here because Update stops writing them once player is null.
            player.inMysteryBox = false;
            player.isBoxOpen = false;
            player = null;
        }
    }

    // The rolled perk becomes the player's active perk, enabled as a buff pad enables its buff.
    public void GivePerk()
    {
        SOPlayerPerks.CurrentActivePerk = rolledPerk;
        // The buff goes through the first BuffPad found in the scene, to whichever player last
        // entered the trigger.
        FindObjectOfType<BuffPad>().EnableBuff(rolledPerk.buff, player);
    }

    public void BeginSequence()
    {
        isActive = true;
        StartCoroutine(RollState());
    }
    
    public void ForceReset()
    {
        StopAllCoroutines();
        SOBoxData.SetState(MysteryBoxData.States.Idle);
    }

    void IdleState()
    {
        StopAllCoroutines();
        // Stopping every coroutine also ends the one that called this method, so the chain stops
        // at idle.
        isActive = false;
        SOBoxData.SetState(MysteryBoxData.States.Idle);
    }

    IEnumerator RollState()
    {
        SOBoxData.SetState(MysteryBoxData.States.RollingPerk);
        // Perks are the one-off buffs; the stat buffs from IncreasedDamage on stay with their pads.
        rolledPerk = new Buff { buff = (Buff.Buffs)Random.Range(0, (int)Buff.Buffs.IncreasedDamage) };
        GameEvents.current.DisablePurchaseUI();
        yield return new WaitForSeconds(SOBoxData.TimeToRoll);

        StartCoroutine(PromptState());
        StopCoroutine(RollState());
        yield return null;
    }

    IEnumerator PromptState()
    {
        SOBoxData.SetState(MysteryBoxData.States.PromtSwap);
        yield return new WaitForSeconds(SOBoxData.TimeToPromptUI);
        GameEvents.current.DisablePurchaseUI();

        StartCoroutine(RepositionState());
        StopCoroutine(PromptState());
        yield return null;
    }

    IEnumerator RepositionState () 
    {
        SOBoxData.SetState(MysteryBoxData.States.Repositioning);
        GameEvents.current.DisablePurchaseUI();
        yield return new WaitForSeconds(SOBoxData.TimeToReposition);

        IdleState();
        StopAllCoroutines();
        yield return null;
    }

    public bool IsActive()
    {
        return isActive;
    }
}
