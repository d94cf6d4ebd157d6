/*
 * Keeps the PD object on the player's position and reacts to objects tagged EnemyBullet. A trigger
 * hit adds 6% of current health to shield when health equals its maximum, and otherwise adds it to
 * health. A physical collision destroys the bullet. Both paths play the Play_PD sound event.
 */
using UnityEngine;

public class PerfectDurability : MonoBehaviour
{
    Player playerScript;

    public GameObject PD;


    // Start is called before the first frame update
    void Start()
    {
        playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        PD.gameObject.transform.position = playerScript.gameObject.transform.position;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("EnemyBullet"))
        {
            // Uses exact float equality: with 100 of 100, shield gains 6; with 99.9, health gains
            // 5.994 instead.
            if (playerScript.currentHealth == playerScript.maxHealth)
            {
                playerScript.shield += playerScript.currentHealth * 0.06f;
                AkSoundEngine.PostEvent("Play_PD", this.gameObject);
            }
            else 
            {
                playerScript.currentHealth += playerScript.currentHealth * 0.06f;
                AkSoundEngine.PostEvent("Play_PD", this.gameObject); 
            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("EnemyBullet"))
        {
            AkSoundEngine.PostEvent("Play_PD", this.gameObject);
            Destroy(collision.gameObject);
        }
    }
}
