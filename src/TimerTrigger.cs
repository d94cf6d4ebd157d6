/*
 * Starts the parent TimerManager's countdown once the player enters, then ticks it every frame;
 * when enemyTimer is at or below zero it resets the manager and switches itself off.
 */
using UnityEngine;
using TMPro;

public class TimerTrigger : MonoBehaviour
{
    private TimerManager timeManager;
    private bool startTimer;
    
    void Start()
    {
        timeManager = GetComponentInParent<TimerManager>();
    }

    void Update()
    {
        if (startTimer)
        {
            timeManager.BeginTimer();
        }

        if(timeManager.enemyTimer <= 0)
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
