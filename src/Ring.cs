/*
 * Gives the player an impulse of ringForce in the direction they are already moving, once per
 * entry into the ring.
 */
using UnityEngine;

public class Ring : MonoBehaviour
{
    GameObject player;

    Rigidbody playerRigidBody;

    public float ringForce = 2.5f;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerRigidBody = player.GetComponent<Rigidbody>();

    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player")
        {
            // A player with zero velocity normalises to a zero vector, so they get no push.
            Vector3 pushDirection = playerRigidBody.velocity.normalized;
            playerRigidBody.AddForce(pushDirection * ringForce, ForceMode.Impulse);
        }
    }
}
