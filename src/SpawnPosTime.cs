/*
 * Pooled spawn effect that fades the start alpha of its child particle systems in from 0 to 1 over
 * baseDestroyTimer seconds and deactivates the object after that time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnPosTime : MonoBehaviour, IPooledObject
{
    private float destroyTimer;
    public float baseDestroyTimer = 10;
    ParticleSystem[] spawnParticles;

    public void OnObjectSpawn()
    {
        spawnParticles = GetComponentsInChildren<ParticleSystem>();
        // Setting the timer to the full value makes the first Update push it past the limit, which
        // wraps it to 0 and begins the fade.
        destroyTimer = baseDestroyTimer;
        for (int i = 0; i < spawnParticles.Length; i++)
        {
            var main = spawnParticles[i].main;
            main.startColor = new Color(main.startColor.color.r, main.startColor.color.g, main.startColor.color.b, 0);
        }
        StartCoroutine(DisableGameobject(baseDestroyTimer));
    }

    IEnumerator DisableGameobject(float timer)
    {
        yield return new WaitForSeconds(timer);
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        destroyTimer += Time.deltaTime;
        if (destroyTimer <= baseDestroyTimer)
        {
            for (int i = 0; i < spawnParticles.Length; i++)
            {
                var main = spawnParticles[i].main;
                // The alpha is the elapsed share of the timer; with baseDestroyTimer 10, 2.5 s
                // gives 0.25. A new start colour affects only particles emitted afterwards.
                main.startColor = new Color(main.startColor.color.r, main.startColor.color.g, main.startColor.color.b, destroyTimer/baseDestroyTimer);
            }
           
        }
        else if (destroyTimer >= baseDestroyTimer)
        {
            destroyTimer = 0;
        }
    }
}
