/*
 * Enemy projectile taken from an object pool: on spawn it sets 30 damage, detaches from its parent
 * and schedules its own deactivation after 2 seconds. Hitting a Player or Armada trigger applies
 * that damage and deactivates it at once.
 */
using UnityEngine;

public class TOMTripleFire : MonoBehaviour, IPooledObject
{
	public ParticleSystem part;

	private float bulletSpeed;
	private float bulletDamage;
	private float bulletTimeToDeath = 2f;
	private Player playerScript;

	public void OnObjectSpawn()
	{
		bulletDamage = 30f;
		gameObject.transform.parent = null;
		StartCoroutine(DisableBullet(bulletTimeToDeath));
	}

	private System.Collections.IEnumerator DisableBullet(float timer)
	{
		yield return new WaitForSeconds(timer);
		gameObject.SetActive(false);
	}

	void OnTriggerEnter(Collider other)
	{
	 if (other.gameObject.CompareTag("Player"))
		{
				Debug.Log("hit");
				playerScript = other.GetComponent<Player>();
				playerScript.ApplyDamage(bulletDamage);
				gameObject.SetActive(false);
		}  	
	 if (other.gameObject.CompareTag("Armada"))
		{
				other.GetComponent<ArmadaShip>().ApplyDamage(bulletDamage);
				gameObject.SetActive(false);
		}  			
	}
}
