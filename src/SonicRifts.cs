/*
 * A rift lives for 6.5 seconds and posts the Play_SonicRifts sound every half second. Its sphere
 * collider is enabled once 0.75 seconds or less remain, and the rift then destroys its own object.
 * Start reads the damage from the player's Skills component, and trigger enter and exit toggle
 * EnemyCheck for objects tagged Tier1, Tier2 or Tier3.
 */
using UnityEngine;

public class SonicRifts : MonoBehaviour
{
    public float pulseDamage, lifetime, pulseSpeed, Timer;
    private GameObject pulse;
    private Player playerScript;
    private Skills skillScript;
    private SphereCollider riftCollide;
    private bool EnemyCheck;
    private SonicRifts sonicRifts;

    // Start is called before the first frame update
    void Start()
    {
        lifetime = 6.5f;
        pulseSpeed = 0.1f;
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        pulse = gameObject;
        playerScript = player.GetComponent<Player>();
        skillScript = player.GetComponent<Skills>();
        pulseDamage = skillScript.riftDamage;
        riftCollide = GetComponent<SphereCollider>();

    }

    // Update is called once per frame
    void Update()
    {
        // Timer begins at whatever value it was given, 0 by default, so a default rift plays its
        // first sound on the first frame.
        Timer -= Time.deltaTime;
        if (Timer <= 0)
        {
            Timer = .5f;
            AkSoundEngine.PostEvent("Play_SonicRifts", gameObject);
        }
        if (sonicRifts == null)
        {
            EnemyCheck = false;
        }
        // With lifetime 6.5, the collider turns on after about 5.75 seconds and stays on for the
        // final 0.75.
        if (lifetime <= .75f)
        {
            riftCollide.enabled = true;
        }
        lifetime -= Time.deltaTime;
        if (lifetime <= 0f)
        {
            Destroy(pulse);
        }

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Tier1") || other.gameObject.CompareTag("Tier2") || other.gameObject.CompareTag("Tier3"))
        { 
            EnemyCheck = true;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Tier1") || other.gameObject.CompareTag("Tier2") || other.gameObject.CompareTag("Tier3"))
        {
            EnemyCheck = false;
        }
    }
}
