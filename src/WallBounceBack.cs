/*
 * Pushes back whatever enters this wall's trigger. The player gets an impulse of wallForce and
 * takes wallDamage, and the object tagged Copier gets an impulse only. The four flags say which
 * side the wall is on, and each set flag applies its own push, so several flags add together.
 */
using UnityEngine;

public class WallBounceBack : MonoBehaviour
{

    Rigidbody playerRB;
    Player playerScript;
    Rigidbody copier;

    public float wallDamage;
    public float wallForce;

    public bool left;
    public bool right;
    public bool forward;
    public bool bottom;

    // Start is called before the first frame update
    void Awake()
    {
        playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        playerRB = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>();
        // Awake expects objects tagged Player and Copier to exist, with Rigidbodies on both.
        copier = GameObject.FindGameObjectWithTag("Copier").GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            // For the player, each flag pushes away from that side, so right pushes left and
            // forward pushes back. Each set flag also applies wallDamage again, so two set flags
            // deal double damage.
            if (right)
            {
                playerRB.AddForce(Vector3.left * wallForce, ForceMode.Impulse);
                playerScript.ApplyDamage(wallDamage);
            }

            if (left)
            {
                playerRB.AddForce(Vector3.right * wallForce, ForceMode.Impulse);
                playerScript.ApplyDamage(wallDamage);
            }

            if (bottom)
            {
                playerRB.AddForce(Vector3.forward * wallForce, ForceMode.Impulse);
                playerScript.ApplyDamage(wallDamage);
            }

            if (forward)
            {
                playerRB.AddForce(Vector3.back * wallForce, ForceMode.Impulse);
                playerScript.ApplyDamage(wallDamage);
            }
        }
        else if (other.gameObject.CompareTag("Copier"))
        {
            // For the Copier, the directions run the other way: left pushes it left, forward
            // pushes it forward and bottom pushes it back.
            if (left)
            {
                copier.AddForce(Vector3.left * wallForce, ForceMode.Impulse);
            }

            if (right)
            {
                copier.AddForce(Vector3.right * wallForce, ForceMode.Impulse);
            }

            if (forward)
            {
                copier.AddForce(Vector3.forward * wallForce, ForceMode.Impulse);
            }

            if (bottom)
            {
                copier.AddForce(Vector3.back * wallForce, ForceMode.Impulse);
            }
        }
    }
}
