/*
 * Plays a sound when the barrier appears, and a hit sound when an EnemyBullet or Tier1 object
 * enters its trigger. Enemy bullets that collide with it physically are also destroyed.
 */
using UnityEngine;

public class NeonBarrier : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        AkSoundEngine.PostEvent("Play_NB", this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("EnemyBullet"))
        {
            AkSoundEngine.PostEvent("Play_NB2", this.gameObject);
        }

        if (other.gameObject.CompareTag("Tier1"))
        {
            AkSoundEngine.PostEvent("Play_NB2", this.gameObject);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("EnemyBullet"))
        {
            AkSoundEngine.PostEvent("Play_NB2", this.gameObject);
            // Only this collision path destroys the bullet; trigger entries play the sound but
            // leave the object in place.
            Destroy(collision.gameObject);
        }
    }
}
