using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the mystery-box phases in the order Roll, Prompt, Reposition, Idle. Each phase waits its
/// configured time from SOBoxData and then publishes the next state through SetState.
/// </summary>
public class StateManager : MonoBehaviour
{
    public MysteryBoxData SOBoxData;
    public PlayerPerksData SOPlayerPerks;

    bool isActive;

    void Start()
    {
        isActive = false;
        GameEvents.current.OnBuyMysteryBox += BeginSequence;
        GameEvents.current.OnReloadScene += ForceReset;
    }

    public void BeginSequence()
    {
        isActive = true;
        StartCoroutine(RollState());
    }
    
    public void ForceReset()
    {
        // Stopping the pending phase first keeps a later phase from overwriting Idle after a scene
        // reload.
        StopAllCoroutines();
        SOBoxData.SetState(MysteryBoxData.States.Idle);
    }

    void IdleState()
    {
        StopAllCoroutines();
        isActive = false;
        SOBoxData.SetState(MysteryBoxData.States.Idle);
    }

    IEnumerator RollState()
    {
        SOBoxData.SetState(MysteryBoxData.States.RollingPerk);
        // The purchase UI is disabled again at every phase, so it stays off for the whole
        // sequence.
        GameEvents.current.DisablePurchaseUI();
        yield return new WaitForSeconds(SOBoxData.TimeToRoll);

        // Each phase starts the next one itself, so the chain only ends through IdleState or
        // ForceReset.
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
