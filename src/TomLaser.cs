using UnityEngine;

/// <summary>
/// Shared by the tracking laser and lethal zones: the collider is enabled for one physics step each
/// time deathTimer runs out, then off again.
/// </summary>
public class TomLaser : MonoBehaviour
{
    public float InstantDamage;
    Player playerscript;

    public float deathTimer;
    float internalDeathTimer;

    MeshCollider mesh;
    public bool isLaser;
    BoxCollider box;
    public bool isLethalZonesAttack;
    // Start is called before the first frame update
    void Start()
    {
        internalDeathTimer = deathTimer;
        if (isLaser == true)
        {
            mesh = GetComponent<MeshCollider>();

            mesh.enabled = false;

        }
        if (isLethalZonesAttack == true)
        {
            box = GetComponent<BoxCollider>();
            
            box.enabled = false;
        }
    }

    // FixedUpdate is called once per physics step
    void FixedUpdate()
    {
        // With deathTimer 2, damage can land only on the physics step the timer reaches zero, about
        // every 2 seconds.
        deathTimer -= Time.deltaTime;
        if (deathTimer <= 0)
        {
            if (isLaser == true)
            {
                mesh.enabled = true;
            }
            if(isLethalZonesAttack == true)
            {
                box.enabled = true;
            }
            deathTimer = internalDeathTimer;
        }
        else
        {
            if (isLaser == true)
            {
                mesh.enabled = false;
            }
            if (isLethalZonesAttack == true)
            {
                box.enabled = false;
            }

        }
    }
    /// <summary>
    /// Damage depends on the enable timing above, since the collider is live for one physics step.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            playerscript = other.GetComponent<Player>();
            playerscript.ApplyDamage(InstantDamage);
        }
    }
}
