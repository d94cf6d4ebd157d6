using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Works like EnemyGate, but starts the "Dialogue" coroutine instead of removing the gate.
/// </summary>
public class GateTutorial : MonoBehaviour
{
    public List<GameObject> enemies;
    public float checkTimer = 1;

    private float internalCheckTimer;

    public Animator DialogueBox;
    public Animator ActiveBox;
    public TextMeshProUGUI names;
    public TextMeshProUGUI dialogue;
    public GameObject imgLogan;

    void Start()
    {
        internalCheckTimer = checkTimer;
    }

    void Update()
    {
        internalCheckTimer -= Time.deltaTime;

        if (internalCheckTimer <= 0)
        {
            for (int i = 0; i < enemies.Count; i++)
            {
                if (enemies[i] == null)
                {
                    enemies.Remove(enemies[i]);
                }
            }
            // Nothing stops the checks, so the coroutine is started again every checkTimer seconds
            // while the list stays empty.
            if (enemies.Count == 0)
            {
                StartCoroutine("Dialogue");
            }
            internalCheckTimer = checkTimer;
        }
    }
}
