using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

/* XMAN : This FSM should be able to do hit and run in the boss
 * 3 Different attack types - go to point, rotate a bit, resume path
 * Mobile or stationary boss
 * Bullet. Laser, Both enabled
 * MULTIPLE SPAWN POINTS
 */
public class XManFSM : MonoBehaviour
{
    public enum State { Idle, MoveNext, Shoot, Death};

    [Header("Stats")]
    public float maxHealth;
    public float rotateSpeed;
    public float moveSpeed;
    public float attackSpeed;
    public bool isImmobile;
    public bool shootBullets;
    public bool shootLasers;
    public float idleTimer;
    public GameObject DialogueBox;

    // These are how long to delay before turning continue or stop shooting
    public float laserTimer = 0.2f;
    public float laserOffTimer = 2f;
    [Header("Game Objects")]
    public GameObject bullet;
    public GameObject laser;
    public GameObject[] shootPos;
    public GameObject[] movePoints;
    public GameObject deathExplosion;
    public List<GameObject> Spawners;
    public float currentHealth;
    int currentPoint;
    int maxPoint;
    float attSpdTimer;
    ObjTrackerCollision bossTracker;
    ObjectPooling pool;

    public float laserWidth;
    public float laserLength;
    public float laserDamage;
    LineRenderer laserLineRenderer;
    bool lasering = false;
    float internalLaserTimer;
    float internalLaserOffTimer;

    public bool laserAlwaysOn;
    bool isDying;

    State currentState;
    // Start is called before the first frame update
    void Start()
    {
        bossTracker = FindObjectOfType<ObjTrackerCollision>();
        pool = ObjectPooling.instance;

        currentState = State.Idle;
        maxPoint = movePoints.Length;
        currentHealth = maxHealth;

        internalLaserTimer = laserTimer;
        internalLaserOffTimer = laserOffTimer;
    }


    /// <summary>
    /// Rotation is per physics step, so rotateSpeed is degrees per fixed step, not per second.
    /// </summary>
    void FixedUpdate()
    {
        //Idle Spinning
        transform.Rotate(0f, rotateSpeed, 0f);

    }
    // Update is called once per frame
    void Update()
    {
        switch (currentState)
        {
            case State.Idle:
                Idle();
                break;

            case State.MoveNext:
                MoveNext();
                break;

            case State.Shoot:
                Shoot();
                break;

            case State.Death:
                Death();
                break;
        }
        
        // Laser state is driven from Update so it runs independently of the current FSM state.
        if (lasering)
        {
            internalLaserTimer -= Time.deltaTime;
            Laser();
        }

        // After timer finishes, count down to distance to aim away from player & stop lasering
        if(internalLaserTimer <= 0 && !laserAlwaysOn){
            internalLaserOffTimer -= Time.deltaTime;
            lasering = false;
            foreach (GameObject gun in shootPos)
            {
            
                laserLineRenderer = gun.GetComponent<LineRenderer>();
                laserLineRenderer.enabled = false;
            }

            // Resets the timers after done lasering
            if (internalLaserOffTimer <= 0){
                internalLaserTimer = laserTimer;
                internalLaserOffTimer = laserOffTimer;
            }
        }

        // isDying stops the death coroutine from starting again on later frames.
        if (currentHealth <= 0 && !isDying)
        {
            isDying = true;
            StartCoroutine(Death());
        }

        if (movePoints.Length == 0 && !isImmobile)
        {
            Debug.LogError("Not immobile and no move points");
        }
    }


    void Idle()
    {
        idleTimer -= Time.deltaTime;
        //Start Attacking once timer for idling runs out
        if (idleTimer <= 0)
        {
            currentState = State.MoveNext;
        }
    }
 

    void MoveNext()
    {
        attSpdTimer -= Time.deltaTime;
        if (!isImmobile)
        {
            //Move to next point
            gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, movePoints[currentPoint].transform.position, moveSpeed * Time.deltaTime);
            if (Vector3.Distance(gameObject.transform.position, movePoints[currentPoint].transform.position) < 0.5f)
            {
                // The next point is random and may repeat the current one.
                currentPoint = UnityEngine.Random.Range(0, maxPoint);

            }
        }
        //If attack speed timer is at 0, start shooting
        if(attSpdTimer <= 0)
{
            currentState = State.Shoot;
            attSpdTimer = attackSpeed;
        }
    }

   
    void Shoot()
    {
        //Creates game objects from the pool
        foreach (GameObject gun in shootPos)
        {
            if (shootBullets)
            {
                pool.SpawnObjectFromPool(bullet.name, gun.transform.position, gun.transform.rotation, gameObject.transform);
            }
            if (shootLasers)
            {
                lasering = true;
            }
        }

        // Shooting lasts a single frame and always returns to moving.
        currentState = State.MoveNext;
    }

    public void Laser()
    {
        foreach (GameObject gun in shootPos)
        {
            if (shootLasers)
            {
                laserLineRenderer = gun.GetComponent<LineRenderer>();
                laserLineRenderer.startWidth = laserWidth;
                Ray ray = new Ray(gun.transform.position, gun.transform.forward);
                RaycastHit hit;
                Vector3 end = gun.transform.position + laserLength * gun.transform.forward;
                // The beam ends at the first thing hit, or at laserLength if nothing is hit.
                if (Physics.Raycast(ray, out hit, laserLength))
                {
                    end = hit.point;
                    if (hit.transform.tag == "Player")
                    {
                        // Damage is applied every frame the beam touches the player, so
                        // laserDamage is per frame.
                        hit.transform.GetComponent<Player>().ApplyDamage(laserDamage);
                    }
                }
                laserLineRenderer.SetPosition(0, gun.transform.position);
                laserLineRenderer.SetPosition(1, end);
                laserLineRenderer.enabled = true;
            }

        }

    }
    IEnumerator Death()
    {
        //Death script for boss, initial explosion
        if (bossTracker.bossesCurrent < 1)
        {
            bossTracker.bossesCurrent++;


            bossTracker.bossCount.text = (bossTracker.bossesCurrent).ToString();

            // Enables the collider for the boss harvest gem spawning
            BoxCollider[] colliders = DialogueBox.GetComponents<BoxCollider>();
            foreach (BoxCollider c in colliders)
                c.enabled = true;

        }

        // Cleanup: Spawners
        foreach (GameObject spawner in Spawners)
        {
            spawner.SetActive(false);
        }

        // Short wait before the explosion so spawner cleanup happens first.
        yield return new WaitForSeconds(0.5f);
        Instantiate(deathExplosion, gameObject.transform.position, gameObject.transform.rotation);
        Destroy(gameObject);
    }


}
