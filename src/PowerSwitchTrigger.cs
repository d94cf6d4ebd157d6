using UnityEngine;

/// <summary>
/// Trigger at the survival power switch that marks the player as able to start the power.
/// </summary>
public class PowerSwitchTrigger : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.GetComponent<Player>().inPowerSwitch = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.GetComponent<Player>().inPowerSwitch = false;
        }
    }
}
