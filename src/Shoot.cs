/*
 * Drives a pooled bullet. OnObjectSpawn detaches the bullet, launches it along its local forward
 * axis, works out its damage from the player's stats and active skill, and schedules its own
 * deactivation. OnCollisionEnter spawns sparks from the pool and deactivates the bullet on most
 * hits, so the bullet can return to the pool either by impact or by timeout.
 */
using System.Collections;
using UnityEngine;

public class Shoot : MonoBehaviour, IPooledObject {
	public float speed = 20f, destroyTimer;
	public GameObject sparks;
	public bool triBBullets;
	[HideInInspector]
	public float bulletDamage;
	Rigidbody bullet;
	Player playerScript;
	Skills skillScript;
	GameObject player;
	ObjectPooling pooler;
	public void OnObjectSpawn () {
		gameObject.transform.parent = null;
		player = GameObject.FindGameObjectWithTag ("Player");
		pooler = ObjectPooling.instance;
		playerScript = player.GetComponent < Player > ();
		skillScript = player.GetComponent < Skills > ();
		bullet = GetComponent < Rigidbody > ();
		// The local (0, 0, speed) vector is turned into world space, so the bullet flies the way
		// its spawn rotation faces.
		bullet.velocity = transform.TransformDirection (new Vector3 (0, 0, speed));

		// TB is checked before DT, so when both are set only the TB formulas apply. Example with
		// noncritdamage 100, OnHitDamage 30 and baseDamage 10: a tri bullet deals 100 * 0.35 + (30
		// - 10) = 55.
		if (skillScript.TB) {
			if (triBBullets) {
				bulletDamage = playerScript.noncritdamage * 0.35f + (playerScript.OnHitDamage - playerScript.baseDamage);
			} else if (!triBBullets) {
				bulletDamage = playerScript.damage * 0.9f;
				skillScript.OverheatingStacks ();
			}
		} else if (skillScript.DT) {
			// The first DT shot records skill 57 as used, stores it in PlayerPrefs under "DT" as
			// 1, and reports it to SteamAchievements; later shots skip this block.
			if (!SteamAchievements.script.usedPower[16] && !SaveGame.instance.skillsUsed[57]) {
				SaveGame.instance.skillsUsed[57] = true;
				PlayerPrefs.SetInt ("DT", SaveGame.instance.skillsUsed[57] ? 1 : 0);
				SteamAchievements.script.UseAllSkills (57);
			}
			if (triBBullets) {
				// Using the same numbers, a DT bullet deals 100 * 0.25 + 20 * 0.5 = 35, whether or
				// not it is a tri bullet.
				bulletDamage = playerScript.noncritdamage * 0.25f + ((playerScript.OnHitDamage - playerScript.baseDamage) * 0.5f);
			} else if (!triBBullets) {
				skillScript.OverheatingStacks ();
				bulletDamage = playerScript.noncritdamage * 0.25f + ((playerScript.OnHitDamage - playerScript.baseDamage) * 0.5f);
			}
		} else {
		    bulletDamage = playerScript.damage;
			if (skillScript.OH) {// OverHeat
				skillScript.OverheatingStacks ();
			}
		}
		// Deactivating the GameObject stops this coroutine, so a bullet that hits something first
		// is not turned off a second time by the timer.
		StartCoroutine (DisableBullet (destroyTimer));
	}
	//devide into disable coroutine just so bullets go away if out of view
	private IEnumerator DisableBullet (float timer) {
		yield return new WaitForSeconds (timer);
		gameObject.SetActive (false);
	}
	private void OnCollisionEnter (Collision collision) {
		//adds invulnerability to the dirigibles that are inside bigger bosses, problems with the big armada rotating and colliding with shoots
		if (collision.gameObject.CompareTag ("Armada")) {
			// This only ignores future contacts between the two colliders; the current contact
			// still falls through to the sparks branch below.
			Physics.IgnoreCollision (gameObject.GetComponent < Collider > (), collision.gameObject.GetComponent < Collider > ());
		}
		// Hitting the player does nothing, so the bullet keeps its velocity.
		if (collision.gameObject.CompareTag ("Player")) {
		} else if (collision.gameObject.CompareTag ("XV9BOT")) {
            //XV9BOT gets damage from other sources
		} else {
			pooler.SpawnObjectFromPool (sparks.name, gameObject.transform.position,
				gameObject.transform.rotation, gameObject.transform);
			gameObject.SetActive (false);
		}
	}
}
