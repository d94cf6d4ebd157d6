/*
 * Fires a burst of XV9Bullet instances from firePoint: one after an initial 0.15-second delay,
 * then one every 0.125 seconds, until numShot reaches a cap scaled by how far the player's attack
 * rate is above its base. Each new bullet is told to seek target as soon as it is spawned, and the
 * editor gizmo shows range.
 */
using UnityEngine;

public class RocketMayhem : MonoBehaviour
{
    private Transform target;
    public float range = 10f;

    public Transform partToRotate;
    public float rotateSpeed = 10f;

    public GameObject bulletPrefab;
    private GameObject bulletGO;
    private XV9Bullet bullet;
    public Transform firePoint;

    public float fireRate = 1f;
    private float fireCountdown = .15f;
    public float numShot, numtoShoot;
    private Player playerScript;

    // Start is called before the first frame update
    void Start()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            playerScript = player.GetComponent<Player>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Recomputed every frame, so the cap follows the current attack rate. For example,
        // attackRate 1.5 with baseAttackRate 1 gives 8 + 0.5 * 8 = 12 shots.
        numtoShoot = 8f + (playerScript.attackRate - playerScript.baseAttackRate) * 8;
        if (fireCountdown <= 0)
        {
            if(numShot < numtoShoot)
            {
                Shoot();
                fireCountdown = .125f;
                // Seek has to come after Shoot, because Shoot is what assigns bullet to the newly
                // spawned instance.
                bullet.Seek(target);
            }
        }
        fireCountdown -= Time.deltaTime;
    }

    void Shoot()
    {
        bulletGO = Instantiate(bulletPrefab, firePoint.position, firePoint.rotation);
        bullet = bulletGO.GetComponent<XV9Bullet>();
        numShot += 1;
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, range);
    }

}
