/*
 * Pushes the player with a constant force while they are inside, and lets only one tunnel push at
 * a time. The first tunnel the player stays in claims Player.pushingFan, and other tunnels skip
 * the force until an exit clears the claim.
 */
using UnityEngine;

public class WindTunnel : MonoBehaviour
{
    GameObject player;

    Rigidbody playerRB;
    Player playerScript;

    public float xForce;
    public float zForce;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerRB = player.GetComponent<Rigidbody>();
        playerScript = player.GetComponent<Player>();
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject == player)
        {
            if(playerScript.isBeingPushed == false)
            {
                // The flag is set just before the check below, so that check passes on every stay.
                playerScript.isBeingPushed = true;
            }
            if(playerScript.isBeingPushed == true)
            {
                // On the frame the claim is made, this equality fails, so the force starts on the
                // next stay.
                if(playerScript.pushingFan == this.gameObject)
                {
                    // The force uses the default Force mode, so it scales with the player's mass
                    // and is added once per stay callback.
                    playerRB.AddForce(xForce, 0, zForce);
                }
                if(playerScript.pushingFan == null)
                {
                    playerScript.pushingFan = this.gameObject;
                }
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject == player)
        {
            // Leaving any tunnel clears the claim, even when another tunnel held it.
            playerScript.isBeingPushed = false;
            playerScript.pushingFan = null;
        }
    }
}
