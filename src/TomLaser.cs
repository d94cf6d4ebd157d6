using UnityEngine;

/// <summary>
/// Shared by the tracking laser and lethal zones: the collider is enabled for one frame each time
/// deathTimer runs out, then off again.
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

    // Update is called once per frame
    void Update()
    {
        // With deathTimer 2, damage can land only on the frame the timer reaches zero, about every
        // 2 seconds.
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
    /// Damage depends on the enable timing above, since the collider is live for a single frame.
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
