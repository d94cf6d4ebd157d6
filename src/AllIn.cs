/*
 * Drives a projectile that flies out along its own forward axis, slows down, reverses and then
 * homes back onto the object tagged Player. Start launches it and begins a chain of coroutines:
 * StopBullet waits destroyTimer, then FlipBullet waits destroyTimer again and sets flip, and
 * DestroyBullet disables the object 2.5 seconds after that. FixedUpdate reads flip to choose
 * between the slowing phase and the homing phase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AllIn : MonoBehaviour
{
    public float speed = 20f;
    public float destroyTimer;
    private Player playerScript;
    private Skills skillScript;

    Rigidbody bullet;
    GameObject player;
    public float damage;

    public bool flip;

    public void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        skillScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Skills>();
        bullet = GetComponent<Rigidbody>();
        // TransformDirection turns the local +Z speed into world space, so the shot leaves along
        // the object's facing.
        bullet.velocity = transform.TransformDirection(new Vector3(0, 0, speed));
        // Outbound damage: with player damage 40 this gives 55 + 10 = 65.
        damage = 55 + playerScript.damage * 0.25f;
        StartCoroutine(StopBullet(destroyTimer));      
    }

    public void FixedUpdate()
    {
        if (speed >= 0.25f && flip != true)
        {
            // Each fixed step removes 1/175 of the current speed, so 20 becomes about 19.886; the
            // decay is geometric and stops once speed falls under 0.25.
            speed -= speed / 175;
            bullet.velocity = transform.TransformDirection(new Vector3(0, 0, speed));
        }
        if (flip == true)
        {
            speed = 3f;
            var direction = player.transform.position - transform.position;
            float step = speed * Time.deltaTime;
            transform.Translate(direction.normalized * step, Space.World);
            transform.position = Vector3.MoveTowards(transform.position, player.transform.position, 0.03f);
            if (skillScript.LW == true)
            {
                damage = 95 + playerScript.damage * 1f;
            }
            else if (skillScript.LW == false)
            {
                // Return-leg damage: with player damage 40 and criticalDamage 1.5 this gives 95 +
                // 60 = 155, while the LW branch above would give 135.
                damage = 95 + playerScript.criticalDamage * (playerScript.damage);
            }
            print(playerScript.criticalDamage);
            print(playerScript.damage);
            // MoveTowards snaps onto the target once within its 0.03 step, and Unity's Vector3
            // equality tolerates tiny differences, so arrival deactivates the bullet.
            if (transform.position == player.transform.position)
            {
                gameObject.SetActive(false);
            }
        }
    }

    IEnumerator StopBullet(float timer)
    {
        yield return new WaitForSeconds(timer);
        bullet.velocity = transform.TransformDirection(new Vector3(0, 0, 0.25f));

        StartCoroutine(FlipBullet(destroyTimer));
    }

    IEnumerator FlipBullet(float timer)
    {
        yield return new WaitForSeconds(timer);
        bullet.velocity = transform.TransformDirection(new Vector3(0, 0, -speed));
        StartCoroutine("DestroyBullet");
        flip = true;
    }

    public IEnumerator DestroyBullet()
    {
        yield return new WaitForSeconds(2.5f);
        gameObject.SetActive(false);
    }

    void OnCollisionEnter(Collision collision)
    {
        
        if (collision.gameObject.CompareTag("Player"))
        {

        }
            
    }

}
