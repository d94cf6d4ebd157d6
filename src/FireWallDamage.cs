/*
 * Deals one hit of fireWallDamage each time the player enters the wall's trigger. When the DM
 * skill is on, the hit is reduced and the first use of that skill is saved.
 */
using UnityEngine;

public class FireWallDamage : MonoBehaviour
{
    Player thePlayer;
    GameObject player;

    public int fireWallDamage;

    Skills skills;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        thePlayer = player.GetComponent<Player>();
        skills = player.GetComponent<Skills>();
    }

    private void OnTriggerEnter(Collider other)
    {
        {
            // Damage is applied on entry only, so staying inside the wall does not hurt again.
            if (other.gameObject.tag == "Player")
            {
                if (skills.DM)
                {
                    if (!SteamAchievements.script.usedVital[8] && !SaveGame.instance.skillsUsed[8])
                    {
                        SaveGame.instance.skillsUsed[8] = true;
                        PlayerPrefs.SetInt("DM", SaveGame.instance.skillsUsed[8] ? 1 : 0);
                        SteamAchievements.script.UseAllSkills(8);
                    }
                    // With fireWallDamage 30 and maxHealth 100: 30 - 30*(0.1+0.05) = 25.5.
                    thePlayer.ApplyDamage(fireWallDamage - fireWallDamage * (0.1f + thePlayer.maxHealth * 0.0005f));
                }
                else
                {
                    thePlayer.ApplyDamage(fireWallDamage);
                }
            }
        }
    }
}
