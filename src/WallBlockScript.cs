/*
 * Keeps a blocker pinned to the player's x and y while keeping its own z. When a player bullet
 * hits it, the blocker removes itself from the parent WallBlockDeath list and spawns a floating
 * damage number.
 */
using UnityEngine;
using TMPro;

public class WallBlockScript : MonoBehaviour
{
    public float maxHealth;

    public bool dieOnCollision;
    private bool indestructable;

    public TextMeshPro textmesh;

    public Transform DamageTextNum;

    GameObject player;
    Transform playerPos;

    Player playerScript;
    [HideInInspector]
    public float bulletDamage;

    Vector3 target;

    Rigidbody rb;

    WallBlockDeath deathBlock;

    // Start is called before the first frame update
    void Start()
    {

        player = GameObject.FindGameObjectWithTag("Player");
        playerScript = player.GetComponent<Player>();
        rb = gameObject.GetComponent<Rigidbody>();
        // The player's damage is read once at Start, so later changes are not reflected in the
        // shown number.
        bulletDamage = playerScript.damage;
        deathBlock = GetComponentInParent<WallBlockDeath>();
        rb = gameObject.GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        playerPos = player.transform;
        // Only z comes from the block itself, so the block follows the player across x and y every
        // physics step.
        target = new Vector3(playerPos.position.x, playerPos.position.y, transform.position.z);
        transform.position = target;

    }
    public void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.CompareTag("PlayerBullet"))
        {
            // WallBlockDeath sets nextToRemove to the list count each frame, so on entry the bound
            // is Count - Count + 1 = 1. After the removal both values drop together, so the body
            // runs once.
            for (int i = 0; i < deathBlock.firewallBalls.Count - deathBlock.nextToRemove + 1; i++)
            {
                deathBlock.firewallBalls.Remove(gameObject);
                deathBlock.nextToRemove = deathBlock.firewallBalls.Count;
                // Destroy takes effect at the end of the frame, so the lines below still read this
                // block's position.
                Destroy(this.gameObject);
                Vector3 spawnPoint = new Vector3(transform.position.x, transform.position.y + 0.25f, transform.position.z);
                maxHealth -= bulletDamage;
                textmesh.SetText("" + bulletDamage);
                // The number spawns 0.25 above the block and is rotated 90 degrees on x so it lies
                // flat.
                Instantiate(DamageTextNum, spawnPoint, Quaternion.Euler(90f, 0f, 0f));
            }
        }

    }
}
