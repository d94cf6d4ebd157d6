/*
 * Deactivates its object destroyTime seconds after Start and again each time a pool respawns it
 * through OnObjectSpawn, so pooled objects are switched off instead of destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestroyScript : MonoBehaviour, IPooledObject
{
    public float destroyTime;
    void Start()
    {
        StartCoroutine(DisableObject(destroyTime));
    }

    public void OnObjectSpawn()
    {
        StartCoroutine(DisableObject(destroyTime));
    }

    IEnumerator DisableObject(float timer)
    {
        yield return new WaitForSeconds(timer);
        gameObject.SetActive(false);
    }
}
