/*
 * Runs a stationary boss that cycles three firing patterns by enabling and disabling firing
 * position objects. Each pattern lasts its particle system's constant start lifetime plus
 * duration, read in Awake and again on each reset. After the start state the order is Main,
 * Right_Left, Outward_Inward, then back to Main; Idle only leads into Main. Bullet hits arrive
 * through ApplyDamage, and at zero health Death updates the shared boss tracker and destroys the
 * wall.
 */
using UnityEngine;
using TMPro;

public class DataWallFSM : MonoBehaviour
{
    #region Variables

    public float health;
    public float currentHealth;

    #region Phase

    [Tooltip("Left To Right Looking At Wall")]
    public GameObject[] firingPositions;

    #endregion

    #region Idle

    [Header("Idle Phase")]
    public float idleTimer;
    private float internalIdleTimer;

    #endregion

    #region Main Timers

    private float internalMainTimer;
    private float internalRight_Timer;
    private float internalLeft_Timer;
    private float internalOutwardTimer;
    private float internalInwardTimer;

    #endregion

    private ObjTrackerCollision bossTracker;

    /// <summary>
    /// Pattern timers read elements 0, 1, 2, 3 and 5.
    /// </summary>
    public ParticleSystem[] vfxBullets;

    #region Enums

    public enum State
    {
        Idle,
        Main,
        Right_Left,
        Outward_Inward,
        Death
    }
    public enum ShootStates
    {
        Main,
        Right_Left,
        Outward_Inward
    }

    #endregion

    public State startState;
    private State currentState;

    /// <summary>
    /// Only Idle sets this, always to Main, before CheckState maps it to a State.
    /// </summary>
    private ShootStates shootStates;

    #endregion

    private void Awake()
    {
        bossTracker = FindObjectOfType<ObjTrackerCollision>();

        // Example: startLifetime 2 and duration 5 give a 7 second pattern, the emission window
        // plus the last particle's lifetime.
        internalMainTimer = vfxBullets[0].main.startLifetime.constant + vfxBullets[0].main.duration;

        internalRight_Timer = vfxBullets[1].main.startLifetime.constant + vfxBullets[1].main.duration;
        internalLeft_Timer = vfxBullets[2].main.startLifetime.constant + vfxBullets[2].main.duration;

        internalOutwardTimer = vfxBullets[3].main.startLifetime.constant + vfxBullets[3].main.duration;
        internalInwardTimer = vfxBullets[5].main.startLifetime.constant + vfxBullets[5].main.duration;

        internalIdleTimer = idleTimer;

        // All firing positions start inactive so only the active pattern enables them.
        for (int i = 0; i < firingPositions.Length; i++)
        {
            firingPositions[i].SetActive(false);
        }
    }

    private void Start()
    {
        currentState = startState;
        currentHealth = health;
    }

    // Update is called once per frame
    void Update()
    {
        // Health is checked before the switch, so Death runs in the same frame health reaches
        // zero.
        if (currentHealth <= 0)
        {
            currentState = State.Death;
        }

        switch (currentState)
        {
            case State.Idle:
                Idle();
                break;

            case State.Main:
                Main();
                break;

            case State.Right_Left:
                Right_Left();
                break;

            case State.Outward_Inward:
                OutwardInward();
                break;

            case State.Death:
                Death();
                break;
        }
    }

    public void Idle()
    {
        internalIdleTimer -= Time.deltaTime;
        if (internalIdleTimer <= 0)
        {
            internalIdleTimer = idleTimer;
            shootStates = ShootStates.Main;
            CheckState();
        }
    }

    public void CheckState()
    {
        #region Attack Waves

        if (shootStates == ShootStates.Main)
        {
            currentState = State.Main;
        }
        else if (shootStates == ShootStates.Right_Left)
        {
            currentState = State.Right_Left;
        }
        else if (shootStates == ShootStates.Outward_Inward)
        {
            currentState = State.Outward_Inward;
        }

        #endregion
    }
    #region Attacks

    public void Main()
    {
        internalMainTimer -= Time.deltaTime;

        firingPositions[0].gameObject.SetActive(true);

        if (internalMainTimer <= 0)
        {
            internalMainTimer = vfxBullets[0].main.startLifetime.constant + vfxBullets[0].main.duration;
            firingPositions[0].gameObject.SetActive(false);
            currentState = State.Right_Left;
        }
    }

    public void Right_Left()
    {
        // The right side fires first; once its timer is spent, the left side fires and only then
        // does its own timer count down.
        internalRight_Timer -= Time.deltaTime;
        firingPositions[1].SetActive(true);

        if (internalRight_Timer <= 0)
        {
            firingPositions[2].SetActive(true);
            firingPositions[1].SetActive(false);

            internalLeft_Timer -= Time.deltaTime;
        }

        // Both timers are restored from the particle settings before moving on, so the next cycle
        // starts fresh.
        if (internalLeft_Timer <= 0)
        {
            firingPositions[2].SetActive(false);

            internalRight_Timer = vfxBullets[1].main.startLifetime.constant + vfxBullets[1].main.duration;
            internalLeft_Timer = vfxBullets[2].main.startLifetime.constant + vfxBullets[2].main.duration;

            currentState = State.Outward_Inward;
        }
    }

    public void OutwardInward()
    {
        internalOutwardTimer -= Time.deltaTime;

        firingPositions[3].SetActive(true);
        firingPositions[4].SetActive(true);


        // Outward positions 3 and 4 fire together, then inward positions 5 and 6 replace them and
        // start their own countdown.
        if (internalOutwardTimer <= 0)
        {
            firingPositions[3].SetActive(false);
            firingPositions[4].SetActive(false);

            firingPositions[5].SetActive(true);
            firingPositions[6].SetActive(true);
            internalInwardTimer -= Time.deltaTime;
        }

        if (internalInwardTimer <= 0)
        {
            firingPositions[5].SetActive(false);
            firingPositions[6].SetActive(false);

            internalOutwardTimer = vfxBullets[3].main.startLifetime.constant + vfxBullets[3].main.duration;
            internalInwardTimer = vfxBullets[5].main.startLifetime.constant + vfxBullets[5].main.duration;

            currentState = State.Main;
        }
    }

    public void ApplyDamage(float damage)
    {
        currentHealth -= damage;
    }
    #endregion

    #region Death

    public void Death()
    {
        // Destroy takes effect at the end of the frame, so the tracker update below still runs.
        Destroy(gameObject);

        if (bossTracker.bossesCurrent < 1)
        {
            bossTracker.bossesCurrent++;
            bossTracker.bossCount.text = bossTracker.bossesCurrent.ToString();
            AkSoundEngine.PostEvent("Play_OBJSound", gameObject);
        }
    }

    #endregion
}
