/*
 * Tracks a ship's health, hiding its collider and mesh once damage brings health to zero or below,
 * and restoring full health and visibility when a repeating regeneration countdown runs out.
 * Regeneration only acts while the ship is dead, so on a live ship the countdown just keeps
 * cycling, and RevertTimer restarts it.
 */
using UnityEngine;

public class ArmadaShip : MonoBehaviour
{
    public float regenTimer = 15f;
    public float maxHealth;
    float curHealth;
    float internalRegenTimer;
    bool dead;
    public GameObject shipmesh;

    // Start is called before the first frame update
    void Start()
    {
        curHealth = maxHealth;
        internalRegenTimer = regenTimer;
    }

    // Update is called once per frame
    void Update()
    {
        internalRegenTimer -= Time.deltaTime;

        // Example: with regenTimer 15, a ship killed 10 seconds into a cycle reappears about 5
        // seconds later.
        if(internalRegenTimer <= 0f)
        {
            Regenerate();
            internalRegenTimer = regenTimer;
        }

        if(curHealth <= 0f)
        {
            Death();
        }
    }

    public void ApplyDamage(float damage)
    {
        curHealth -= damage;
    }

    public void RevertTimer()
    {
        internalRegenTimer = regenTimer;
    }

    public void Death()
    {
        if (!dead)
        {
            gameObject.GetComponent<Collider>().enabled = false;
            shipmesh.GetComponent<MeshRenderer>().enabled = false;
            dead = true;
        }
    }

    public void Regenerate()
    {
        if(dead)
        {
            curHealth = maxHealth;
            gameObject.GetComponent<Collider>().enabled = true;
            shipmesh.GetComponent<MeshRenderer>().enabled = true;
            dead = false;
        }
    }
}
