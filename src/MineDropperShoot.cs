/*
 * Mine that, on player contact, deals mineDamage directly, switches on ExplosionCollider and
 * deactivates itself explodeTimer seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MineDropperShoot : MonoBehaviour
{
    public GameObject ExplosionCollider;
    public float mineDamage;

    public float explodeTimer = 0.2f;

    IEnumerator MineExplode()
    {
        ExplosionCollider.SetActive(true);
        // The 0.2 s default keeps the mine active for a moment after the explosion object appears.
        yield return new WaitForSeconds(explodeTimer);
        gameObject.SetActive(false);

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            other.gameObject.GetComponent<Player>().ApplyDamage(mineDamage);
            StartCoroutine(MineExplode());
        }
    }
}
