/*
 * ScriptableObject that holds how long a mystery box spends in each state, together with its
 * current state, which resets to Idle each time the asset is enabled.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "MysteryBoxData", menuName = "ScriptableObjects/MysteryBoxData")]
public class MysteryBoxData : ScriptableObject
{
    public enum States
    {
        Idle,
        RollingPerk,
        PromtSwap,
        /// <summary>
        /// Repositioning has the underlying value 4, not 3, which matters wherever states are cast
        /// to or from int.
        /// </summary>
        Repositioning = 4
    }

    [Header("Length Of Each State")]
    public float TimeToRoll;
    public float TimeToReposition;
    public float TimeToPromptUI;

    /// <summary>
    /// Private and not serialized, so it is not stored in the asset; OnEnable sets it to Idle.
    /// </summary>
    private States State;

    public States GetCurrentState()
    {
        return State;
    }
    public void SetState(States _state)
    {
        State = _state;
    }

    void OnEnable()
    {
        State = States.Idle;
    }    
}
