/*
 * On entering the state machine, sets the named animator integer to a randomly chosen entry of
 * m_stateIDArray, where every index can be picked.
 */
using UnityEngine;

public class BehaviorAnimHardDrive : StateMachineBehaviour
{
    public string m_parameterName = "IdleAnimID";
    public int[] m_stateIDArray = { 0, 1, 2 };

    public override void OnStateMachineEnter(Animator animator, int stateMachinePathHash)
    {
        int newValue = Random.Range(0, m_stateIDArray.Length);
        animator.SetInteger(m_parameterName, m_stateIDArray[newValue]);
    }
}
