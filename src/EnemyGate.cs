using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Removes its own object, which acts as a gate, once every listed enemy has been destroyed.
/// </summary>
public class EnemyGate : MonoBehaviour
{
    public List<GameObject> enemies;
    public float checkTimer = 1;

    private float internalCheckTimer;
    // Start is called before the first frame update
    void Start()
    {
        internalCheckTimer = checkTimer;
    }

    // Update is called once per frame
    void Update()
    {
        internalCheckTimer -= Time.deltaTime;
        if(internalCheckTimer <= 0)
        {
            for (int i = 0; i < enemies.Count; i++)
            {
                // Destroyed objects compare equal to null; killed mobs are only deactivated.
                if (enemies[i] == null || !enemies[i].activeSelf)
                {
                    enemies.RemoveAt(i--);
                }
            }
            // An empty list removes the gate on the first check, checkTimer seconds after start.
            if (enemies.Count == 0)
            {
                Destroy(this.gameObject);
            }
            internalCheckTimer = checkTimer;
        }
    }
}
