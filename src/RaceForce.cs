/*
 * Speeds the player along this object's forward axis for as long as they stay in its trigger.
 */
using UnityEngine;

public class RaceForce : MonoBehaviour
{
    GameObject player;

    Rigidbody playerRigidBody;


    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerRigidBody = player.GetComponent<Rigidbody>();
    }

    private void OnTriggerStay(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            // Acceleration mode ignores mass, and 22 units per second squared is added on every
            // stay callback.
            playerRigidBody.AddForce(transform.forward * 22, ForceMode.Acceleration);
        }
    }
}
