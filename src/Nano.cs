/*
 * Projectile fired along its own forward axis that eases its scale toward 0.6 while its sphere
 * collider follows. It is deactivated rather than destroyed after destroyTimer seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Nano : MonoBehaviour
{
    public float speed = 20;
    public float destroyTimer;

    public SphereCollider collider;

    private Rigidbody bullet;

    GameObject player;

    Vector3 targetScale = new Vector3(0.6f, 0.6f, 0.6f);//Sclae to size them up to
    Vector3 cScale = new Vector3(1.3f, 1.3f, 1.3f);

    public bool flip;

    public void Start()
    {
        bullet = GetComponent<Rigidbody>();
        bullet.velocity = transform.TransformDirection(new Vector3(0, 0, speed));
        StartCoroutine("DestroyBullet");
    }

    public void Update()
    {

        // At speed 20 and 0.02 s per frame, each frame closes 40% of the remaining gap.
        bullet.transform.localScale = Vector3.Lerp(transform.localScale, targetScale, speed * Time.deltaTime);//Scale the weapons up to targetSclae
        // At scale 0.6 the radius settles at 1.3.
        collider.radius = (transform.localScale.x * 2) + 0.1f;

    }
    public IEnumerator DestroyBullet()
    {
        yield return new WaitForSeconds(destroyTimer);
        gameObject.SetActive(false);     
    }

}
