/*
 * A projectile that turns on its exploding collider and destroys its own object eight seconds
 * later. It passes through anything tagged Armada by ignoring collisions with it.
 */
using System.Collections;
using UnityEngine;

public class TimeCapsule : MonoBehaviour
{
    private Rigidbody bullet;
    public float distance = 50f;
    private Player playerScript;
    private GameObject player;
    public float destroyTimer;
    public Collider explodingCollider;

    // Start is called before the first frame update
    void Start()
    {
        bullet = GetComponent<Rigidbody>();
        player = GameObject.FindGameObjectWithTag("Player");
        playerScript = player.GetComponent<Player>();

    }

    private void FixedUpdate()
    {
        // A new Explode coroutine starts on every physics step, and the first one to finish its
        // 8-second wait destroys the object.
        StartCoroutine("Explode");
    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Armada"))
        {
            Physics.IgnoreCollision(gameObject.GetComponent<Collider>(), collision.gameObject.GetComponent<Collider>());
        }
    }

    IEnumerator Explode()
    {
        explodingCollider.enabled = true;
        yield return new WaitForSeconds(8f);
        Destroy(this.gameObject);
    }

}
