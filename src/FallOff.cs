/*
 * When this object enters a Falloff trigger, it releases the player's Rigidbody by turning gravity
 * on and clearing constraints, and it locks controls. While gravity is on, timer counts down and
 * kills the player at zero.
 */
using UnityEngine;

public class FallOff : MonoBehaviour
{
    private GameObject thePlayer;
    private Rigidbody playerBody;
    public float timer;
    float internalTimer;
    // Start is called before the first frame update
    void Start()
    {
        thePlayer = GameObject.FindGameObjectWithTag("Player");
        playerBody = thePlayer.GetComponent<Rigidbody>();
        // Keeps the inspector value so timer can be restored after each death. The countdown runs
        // whenever gravity is on, whatever turned it on.
        internalTimer = timer;
    }

    // Update is called once per frame
    void Update()
    {
        if(playerBody.useGravity == true)
        {
            timer = timer - Time.deltaTime;
        }
        if(timer <= 0f)
        {
            thePlayer.GetComponent<Player>().InstantDeath();
            timer = internalTimer;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Falloff"))
        {
            playerBody.useGravity = true;
            playerBody.constraints = RigidbodyConstraints.None;
            thePlayer.GetComponent<Player>().lockControls = true;
        }
    }

}
