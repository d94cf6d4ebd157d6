/*
 * Spins the player, or a body tagged Tier1, around this object's up axis while it stays inside
 * this trigger. On each OnTriggerStay call, the body's offset from this object's position is
 * rotated by speed degrees, and the same rotation is added to the body's own rotation, so the body
 * circles the centre.
 */
using UnityEngine;

public class VortexialOrbital : MonoBehaviour
{

    Rigidbody rb;
    GameObject player;
    public float speed;

    // Start is called before the first frame update
    void Start()
    {
        // The player's Rigidbody is found and cached once here, and the Player branch moves that
        // cached body.
        player = GameObject.FindGameObjectWithTag("Player");
        rb = player.GetComponent<Rigidbody>();
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            Quaternion deltaRotation = Quaternion.AngleAxis(speed, transform.up);

            rb.MovePosition(deltaRotation * (rb.transform.position - gameObject.transform.position) + gameObject.transform.position);
            rb.MoveRotation(rb.transform.rotation * deltaRotation);
        }
        else if (other.gameObject.tag == "Tier1")
        {
            // A Tier1 collider spins its own body the same way.
            Quaternion deltaRotation = Quaternion.AngleAxis(speed, transform.up);

            other.attachedRigidbody.MovePosition(deltaRotation * (other.transform.position - gameObject.transform.position) + gameObject.transform.position);
            other.attachedRigidbody.MoveRotation(other.transform.rotation * deltaRotation);
        }
    }


}
