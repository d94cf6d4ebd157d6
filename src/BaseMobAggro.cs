/*
 * Trigger on an enemy that reacts to the player. On entry it marks the enemy as aggroed, adds
 * aggro on the player's Skills, starts rotation for shell nodes, and sends the enemy toward the
 * player unless it is already moving. On exit it only removes the player's aggro.
 */
using Pathfinding;
using UnityEngine;

public class BaseMobAggro : MonoBehaviour
{
    BaseMobScript baseScript;
  public  bool IsAggroed = false;
    public Rigidbody MyRb;

    void Start()
    {
        // These lookups start at this object and search upward, so the trigger can sit on a child
        // of the enemy.
        baseScript = GetComponentInParent<BaseMobScript>();
        MyRb = GetComponentInParent<Rigidbody>();
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            other.gameObject.GetComponent<Skills>().AddAggro();
            IsAggroed = true;
            // Only shell nodes rotate (BaseMobScript.FixedUpdate), so only they start rotating on aggro.
            if (baseScript.enemyType == BaseMobScript.EnemyEnum.ShellNode)
            {
                baseScript.isRotating = true;
            }

        }
        // The moving check keeps a repeated entry from restarting the move.
        if (other.gameObject.CompareTag("Player") && !baseScript.GetIsMoving())
        {
            baseScript.MoveToPlayer();
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            other.gameObject.GetComponent<Skills>().RemoveAggro();
        }
    }
}
