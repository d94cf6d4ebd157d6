/*
 * Launches a projectile forward at a fixed speed and plays a sound, then recomputes its damage
 * every frame from the player's damage stat and how many DeathCol triggers it has entered. Each
 * entry lowers both the flat part and the scaled part of the damage, and the drop stops at the
 * fifth entry.
 */
using UnityEngine;
using TMPro;

public class DoomBlades : MonoBehaviour
{
    public int count;
    public float damage;

    public float speed;

    private Player playerScript;
    private Skills skillScript;

    private Rigidbody bullet;

    // Start is called before the first frame update
    void Start()
    {
        bullet = GetComponent<Rigidbody>();

        playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        skillScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Skills>();

        bullet.velocity = transform.TransformDirection(new Vector3(0, 0, speed));

        AkSoundEngine.PostEvent("Play_DoomA", this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        // Example: with player damage 10, count 0 gives 5 + 14.5 = 19.5, count 2 gives 4 + 11.6 =
        // 15.6, and count 5 or more gives 2.5 + 7.25 = 9.75.
        if (count == 0)
        {
            damage = 5 + (playerScript.damage * 1.45f);
        }
        if (count == 1)
        {
            damage = 4.5f + (playerScript.damage * 1.305f);
        }
        if (count == 2)
        {
            damage = 4 + (playerScript.damage * 1.16f);
        }
        if (count == 3)
        {
            damage = 3.5f + (playerScript.damage * 1.015f);
        }
        if (count == 4)
        {
            damage = 3 + (playerScript.damage * 0.87f);
        }
        if (count >= 5)
        {
            damage = 2.5f + (playerScript.damage * 0.725f);
        }
        
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("DeathCol"))
        {
            count++;
        }
    }
}
