/*
 * Trigger that reacts to the player. Entering adds aggro on the player's Skills, sets shell nodes
 * spinning and starts the mob moving if it is not moving yet. Leaving removes the aggro.
 */
using UnityEngine;

public class PathingMobAggro : MonoBehaviour
{
    private PathingMobScript baseScript;
    // Start is called before the first frame update
    void Start()
    {
        // The mob script is found on this object or a parent, so this trigger must sit on or under
        // a PathingMobScript.
        baseScript = GetComponentInParent<PathingMobScript>();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            other.gameObject.GetComponent<Skills>().AddAggro();
            if(baseScript.enemyType == PathingMobScript.EnemyEnum.ShellNode)
            {
                baseScript.isRotating = true;
            }
        }
        if (other.gameObject.CompareTag("Player") && !baseScript.GetIsMoving())
        {
            baseScript.MoveToPlayer();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            other.gameObject.GetComponent<Skills>().RemoveAggro();
        }
    }
}
