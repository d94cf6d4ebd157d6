/*
 * Repeating hazard that damages the player on contact. deathTimer counts down each frame from its
 * inspector value. During the last 0.95 seconds of each cycle, the laser mesh collider and the
 * lethal-zone box collider are enabled if their flags are set, and they are disabled otherwise. At
 * zero the countdown restarts from the stored start value. A Player-tagged object entering the
 * trigger takes InstantDamage once per entry.
 */
using TMPro;
using UnityEngine;

public class HardDriveSnap : MonoBehaviour
{
    public float InstantDamage;
    Player playerscript;


    public float deathTimer;
    float internalDeathTimer; //to reset the time when it reaches zero
    MeshCollider mesh;
    public bool isLaser;
    BoxCollider box;
    public bool isLethalZonesAttack;


    private void Start()
    {
        internalDeathTimer = deathTimer; //storing the time here
        if (isLaser) {
            mesh = GetComponent<MeshCollider>();
            mesh.enabled = false;
        }
        if (isLethalZonesAttack)
        {
            box = GetComponent<BoxCollider>();
            box.enabled = false;
        }
    }

    private void Update()
    {
        deathTimer -= Time.deltaTime; //count down to zero

        // Example: with deathTimer 3, the colliders stay off for about 2.05 seconds and then stay
        // on for the final 0.95.
        if (deathTimer <= 0.95)
        {

            if (isLaser)
            {
                mesh.enabled = true;
            }
            if (isLethalZonesAttack)
            {
                box.enabled = true;
            }

            if (deathTimer <= 0f)
            {
                deathTimer = internalDeathTimer; //restart the countdown from the stored time
            }
        }
        else
        {
            if (isLaser)
            {
                mesh.enabled = false;
            }
            if (isLethalZonesAttack)
            {
                box.enabled = false;
            }
        }



    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
            {
            playerscript = other.GetComponent<Player>();
            playerscript.ApplyDamage(InstantDamage);
        }

    }
}
