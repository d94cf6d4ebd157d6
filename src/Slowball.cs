using UnityEngine;

/// <summary>
/// Flies toward its parent at a fixed speed every physics step and is removed when it touches a
/// trigger tagged Tier1.
/// </summary>
public class Slowball : MonoBehaviour
{
    private Rigidbody rocket;   //Reference to rocket's rigidbody
    private Vector3 direction;    //Direction from slowball towards its parent

    // Start is called before the first frame update
    void Start()
    {
        rocket = GetComponent<Rigidbody>();
    }

    /// <summary>
    /// Velocity is set again on each physics step, so the path keeps following the parent if the
    /// parent moves.
    /// </summary>
    void FixedUpdate()
    {
        //Rotate to look towards the parent
        transform.rotation = Quaternion.LookRotation(transform.parent.position - transform.position);

        //Direction from this object to its parent
        direction = transform.parent.position - transform.position;

        //Normalize just to be safe
        direction.Normalize();

        //Rocket moves at a fixed speed along direction
        rocket.velocity = 10.7f * direction;
    }

    /***************************************************
     * 
     * OnTriggerEnter()
     * 
     * Parameters: collider - object entering this object's trigger
     * 
     * Returns: void
     * 
     * Called when collider enters trigger. Despawns if Tier 1 is hit.
     * 
     * *************************************************/
    public void OnTriggerEnter(Collider other)
    {
        // Only Tier1 colliders despawn it, and every other trigger is ignored.
        if (other.gameObject.CompareTag("Tier1"))
        {
            Destroy(this.gameObject);
        }
    }
}
