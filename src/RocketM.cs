/*
 * Flies a rocket toward an object tagged Tier1 and fires XV9Bullet copies at it. FindClosestEnemy
 * runs every 0.01 seconds, picking the nearest Tier1 object or destroying the rocket when none
 * exist, and Update falls back to FindNewTarget while target is null. With a target, the rocket
 * faces and flies at it and fires every 0.125 seconds until numShot reaches numtoShoot.
 */
using UnityEngine;

public class RocketM : MonoBehaviour
{

	private GameObject target;

	public Transform partToRotate;
	public float range = 10f;

	public GameObject bulletPrefab;
	private GameObject bulletGO;
	private GameObject[] allEnemies;
	public float rotateSpeed = 10f;
	private XV9Bullet bullet;
	public Transform firePoint;
	public float numShot;
	public float speed = 6.3f;


	public float fireRate = 1f;
	private float fireCountdown = 0.15f;
	public float numtoShoot;
	private Player playerScript;

	void Start()
	{
		InvokeRepeating("FindClosestEnemy", 0.01f, 0.01f);
		GameObject Player = GameObject.FindGameObjectWithTag("Player");
		playerScript = Player.GetComponent<Player>();
		// Bullets spawn at the player's transform, not at the rocket.
		firePoint = playerScript.transform;
	}

	void Update()
	{
		if (target == null)
		{
			FindNewTarget();
			return;
		}
		var position = target.transform.position - transform.position;
		float step = speed * Time.deltaTime;
		gameObject.transform.LookAt(target.transform);
		transform.Translate(position.normalized * step, Space.World);

		// Shot budget grows with bonus attack rate: attackRate 1.5 over a base of 1 gives 8 + 0.5
		// * 8 = 12 shots.
		numtoShoot = 8 + ((playerScript.attackRate - playerScript.baseAttackRate) * 8);
		if (fireCountdown <= 0f && numShot < numtoShoot)
		{
			Shoot();
			fireCountdown = .125f;
			bullet.Seek(target.transform);
		}

		fireCountdown -= Time.deltaTime;
	}

	void FindClosestEnemy()
	{
		float shortestDistance = Mathf.Infinity;
		GameObject nearestEnemy = null;
		allEnemies = GameObject.FindGameObjectsWithTag("Tier1");

		if (allEnemies.Length == 0)
		{
			Destroy(gameObject);
			return;
		}

		foreach (GameObject enemy in allEnemies)
		{
			// Squared distance keeps the same ordering without a square root.
			float distanceToEnemy = (enemy.transform.position - transform.position).sqrMagnitude;
			if (distanceToEnemy < shortestDistance)
			{
				shortestDistance = distanceToEnemy;
				nearestEnemy = enemy;
			}
		}
		target = nearestEnemy;
		gameObject.transform.LookAt(target.transform);

	}

	void FindNewTarget()
	{
		allEnemies = GameObject.FindGameObjectsWithTag("Tier1");
		int i = 0;
		// Takes the first Tier1 object that has a BoxCollider; target stays null if none does.
		while (i < allEnemies.Length && allEnemies[i].GetComponent<BoxCollider>() == null)
		{
			i++;
		}
		if (i < allEnemies.Length)
			target = allEnemies[i];
	}

	void Shoot()
	{
		bulletGO = Instantiate(bulletPrefab, firePoint.position, firePoint.rotation);
		bullet = bulletGO.GetComponent<XV9Bullet>();
		numShot++;

	}

	void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawWireSphere(transform.position, range);
	}
}
