/*
 * Turret that twice a second picks the nearest Tier1-tagged object within range, turns its
 * rotating part toward it about the vertical axis each frame, and fires seeking bullets at a rate
 * derived from the player's attack rate and armour.
 */
using UnityEngine;

public class XV9BOT : MonoBehaviour
{
    private Transform target;
    public float range = 10f;

    public Transform partToRotate;
    public float rotateSpeed = 10f;
    private float fireCountdown = 0f;

    public GameObject bulletPrefab;
    public Transform firePoint;

   
    private Player playerScript;
    private Skills skillScript;
    private GameObject player;
    public float damage;
    public bool flip;
    // Start is called before the first frame update
    void Start()
    {
        // The first scan runs immediately and then every 0.5 seconds, so the target can lag a
        // moving enemy by up to half a second.
        InvokeRepeating("UpdateTarget", 0f, 0.5f);
        player = GameObject.FindGameObjectWithTag("Player");
        playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        skillScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Skills>();
    }

    void UpdateTarget()
    {
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Tier1");
        float shortestDistance = Mathf.Infinity;
        GameObject nearestEnemy = null;
        foreach (GameObject enemy in enemies)
        {
            float distanceToEnemy = Vector3.Distance(transform.position, enemy.transform.position);
            // Strict less-than keeps the first of equally distant enemies.
            if (distanceToEnemy < shortestDistance)
            {
                shortestDistance = distanceToEnemy;
                nearestEnemy = enemy;
            }
        }

        if (nearestEnemy != null && shortestDistance <= range)
        {
            target = nearestEnemy.transform;
        }
        else
        {
            target = null;
        }

    }

    // Update is called once per frame
    void Update()
    {
        
        // Returning early also pauses the fire countdown while no target is in range.
        if (target == null)
        {
            return;
        }

        Quaternion lookRotation = Quaternion.LookRotation(target.position - transform.position);
        Vector3 rotation = Quaternion.Lerp(partToRotate.rotation, lookRotation, Time.deltaTime * rotateSpeed).eulerAngles;
        // Only the yaw is kept, so the part never tilts up or down.
        partToRotate.rotation = Quaternion.Euler(0f, rotation.y, 0f);

        if (fireCountdown <= 0f)
        {
            
            // The interval is one over shots per second: attackRate 1 and armour 10 give 0.85 +
            // 0.5 + 0.3 = 1.65 shots per second, about 0.61 seconds apart.
            Shoot();
            //fireRate is in shot per second
            fireCountdown = 1f / (0.85f + (playerScript.attackRate*0.5f) + (playerScript.armour * 0.03f));
        }

        fireCountdown -= Time.deltaTime;
    }

    void Shoot()
    {
        GameObject bulletGO = Instantiate(bulletPrefab, firePoint.position, firePoint.rotation);
        AkSoundEngine.PostEvent("Play_XV9", this.gameObject);
        XV9Bullet bullet = bulletGO.GetComponent<XV9Bullet>();
        // A prefab without XV9Bullet still spawns but never gets a target.
        if (bullet != null)
        {
            bullet.Seek(target);
        }
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, range);
    }


}
