/*
 * Flies forward at speed for destroyTimer seconds, then stops, enables its collider and
 * deactivates itself five seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Eye : MonoBehaviour
{
    public float destroyTimer;
    public Collider collider;
    Rigidbody bullet;
    GameObject player;
    public float speed = 20.0f;
    public bool flip;

    public void Start()
    {

        bullet = GetComponent<Rigidbody>();
        bullet.velocity = transform.TransformDirection(new Vector3(0, 0, speed));
        StartCoroutine(FlipBullet(destroyTimer));
    }

    public void Update()
    {
        if (flip == true)
        {
            // A zero velocity is reapplied on every frame after the flip, which holds the
            // projectile in place.
            bullet.velocity = transform.TransformDirection(new Vector3(0, 0, 0));

        }

    }
    IEnumerator FlipBullet(float timer)
    {
        yield return new WaitForSeconds(timer);
        // The five-second countdown starts when the projectile stops, so destroyTimer 2 gives
        // about 7 seconds in total.
        StartCoroutine("DestroyBullet");
        flip = true;
        collider.enabled = true;
    }

    public IEnumerator DestroyBullet()
    {
        yield return new WaitForSeconds(5);
        gameObject.SetActive(false);
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {

        }
    }
}
