/*
 * Pooled expanding pulse. On spawn it takes its values from the parent mob, detaches and starts a
 * lifetime timer. Each frame it widens flat on x and z, and it deactivates once the time runs out.
 * A player hit deals damage without ending the pulse, and tier-three pulses also slow the player.
 * An Armada hit deals damage and deactivates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PulsatingNodeShoot : MonoBehaviour, IPooledObject
{
    float pulseDamage;
    float pulseTimeToDeath;
    float pulseSpeed;
    GameObject pulse;

    Player playerScript;

    [Header("Tier Three Pulse Only")]
    public bool tierThree;
    public float slowTime;
    public float slowAmount;

    BaseMobScript mobScript;

    public void OnObjectSpawn()
    {

        // Resets the scale on every reuse, since growth from the previous use would otherwise
        // carry over.
        gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        // The parent lookup must happen before the pulse is detached below.
        mobScript = GetComponentInParent<BaseMobScript>();

        pulseSpeed = mobScript.bulletSpeed;
        pulseDamage = mobScript.bulletDamage;
        pulseTimeToDeath = mobScript.bulletTimeToDeath;

        gameObject.transform.parent = null;
        pulse = this.gameObject;

        StartCoroutine(DisableBullet(pulseTimeToDeath));
    }

    IEnumerator DisableBullet(float timer)
    {
        yield return new WaitForSeconds(timer);
        gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // This countdown and the DisableBullet coroutine use the same lifetime, so either can
        // deactivate the pulse first.
        pulseTimeToDeath -= Time.deltaTime;
        if (pulseTimeToDeath <= 0)
        {
            gameObject.SetActive(false);
        }
        // Grows by 0.05 × speed per frame. With speed 2 at 60 fps, x and z go from 0.5 to about
        // 6.5 in one second.
        transform.localScale += new Vector3(0.05f * pulseSpeed, 0, 0.05f * pulseSpeed);
        // Zeroes the x rotation, keeping y and z, so the ring stays level.
        pulse.transform.eulerAngles = new Vector3(0, pulse.transform.eulerAngles.y, pulse.transform.eulerAngles.z);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            playerScript = other.GetComponent<Player>();
            playerScript.ApplyDamage(pulseDamage);
            // The flag is set before SlowStart, so overlapping pulses do not stack slows while one
            // is active.
            if(tierThree == true)
            {
                if(playerScript.isCurrentlySlowed == false)
                {
                    playerScript.isCurrentlySlowed = true;
                    playerScript.SlowStart(slowTime, slowAmount);
                }
            }
        }
        if (other.gameObject.CompareTag("Armada"))
        {
            other.GetComponent<ArmadaShip>().ApplyDamage(pulseDamage);
            gameObject.SetActive(false);
        }
    }
}
