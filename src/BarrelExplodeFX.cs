/*
 * A shootable barrel: a PlayerBullet entering its trigger hides Barrel and starts a coroutine that
 * shows Explosion with its sound, then after two seconds adds a barrel to the stats and destroys
 * this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BarrelExplodeFX : MonoBehaviour
{
    public GameObject Barrel;
    public GameObject Explosion;

    void Start()
    {
       
        Barrel.SetActive(true);
        Explosion.SetActive(false);
    }

    void OnTriggerEnter(Collider other)
    {
        // Barrel.activeSelf keeps later bullets from restarting the effect during the two-second
        // wait.
        if (other.CompareTag("PlayerBullet") && Barrel.activeSelf)
        {
            Barrel.SetActive(false);
            StartCoroutine(ExplosionEffect());
        }

    }

    System.Collections.IEnumerator ExplosionEffect()
    {
        Explosion.SetActive(true);
        AkSoundEngine.PostEvent("BarrelEx", gameObject);
        yield return new WaitForSeconds(2);

        JsonStatsManager.instance.AddBarrel();
        Explosion.SetActive(false);
        Destroy(gameObject);
    }

}
