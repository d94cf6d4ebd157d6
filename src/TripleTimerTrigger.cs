/*
 * Lets the player start the parent TripleTimer: after entry it calls BeginTimer each frame, and
 * once enemyTimer reaches zero or below it calls ResetTimer and deactivates this trigger.
 */
using UnityEngine;
using TMPro;

public class TripleTimerTrigger : MonoBehaviour
{
    private TripleTimer timeManager;
    private bool startTimer;

    void Start()
    {
        timeManager = GetComponentInParent<TripleTimer>();
    }

    void Update()
    {
        if (startTimer)
        {
            timeManager.BeginTimer();
        }

        if (timeManager.enemyTimer <= 0)
        {
            timeManager.ResetTimer();
            gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            startTimer = true;
        }
    }
}
