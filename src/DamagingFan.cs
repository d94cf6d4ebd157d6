/*
 * Spins a hazard every physics step and damages the player while they stay in its trigger, at most
 * once every rateOfDamage seconds. Update counts the timer down, and OnTriggerStay lands a hit and
 * restarts the timer. When the player's DM skill is on, the hit is smaller, and the first such use
 * is saved.
 */
using UnityEngine;

public class DamagingFan : MonoBehaviour
{
    public float xRot;
    public float yRot;
    public float zRot;

    private Player playerScript;
    private Skills skillsScript;

    public float rateOfDamage;
    private float rateOfDamageTimer;
    public int damage;

    // Start is called before the first frame update
    void Start()
    {
        // Because the timer starts full, no hit can land until rateOfDamage seconds after Start.
        rateOfDamageTimer = rateOfDamage;
        AkSoundEngine.PostEvent("Play_Fan", gameObject);
        playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        skillsScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Skills>();
    }

    void Update()
    {
        rateOfDamageTimer -= Time.deltaTime;
    }

    private void FixedUpdate()
    {
        // Rotate takes degrees per call, and the call runs once per fixed step, so the spin speed
        // follows the physics rate.
        this.gameObject.transform.Rotate(xRot, yRot, zRot);
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Player") && rateOfDamageTimer <= 0 && playerScript.currentHealth > 0)
        {
            rateOfDamageTimer = rateOfDamage;
            if (skillsScript.DM)
            {
                // The save data and the DM PlayerPrefs key are written only on the first DM use,
                // not on every hit.
                if (!SteamAchievements.script.usedVital[8] && !SaveGame.instance.skillsUsed[8])
                {
                    SaveGame.instance.skillsUsed[8] = true;
                    PlayerPrefs.SetInt("DM", SaveGame.instance.skillsUsed[8] ? 1 : 0);
                    SteamAchievements.script.UseAllSkills(8);
                }

                // DM removes 10% plus 0.05% of max health: damage 20 with maxHealth 200 gives 20 -
                // 20*(0.1+0.1) = 16.
                playerScript.ApplyDamage(damage - damage*(0.1f + playerScript.maxHealth*0.0005f));
            }
            else
            {
                playerScript.ApplyDamage(damage);
            }
        }
    }
}
