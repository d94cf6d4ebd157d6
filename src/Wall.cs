/*
 * Handles particles hitting this object. For the tags TripleBALL, QuadBALL and 15BALL, it finds
 * the Player-tagged object, calls ApplyDamage on its Player component with the matching damage set
 * in the inspector, and deactivates this object.
 */
using UnityEngine;

public class Wall : MonoBehaviour
{
    public int TripleFireDamage;
    public int QuadFireDamage;
    public int FifteenBallDamage;

    Player playerScript;

    void OnParticleCollision(GameObject other)
    {
        if (other.gameObject.CompareTag("TripleBALL"))
        {
            Debug.Log("hit");
            // The player is looked up again on every hit, so no reference has to be assigned
            // beforehand.
            playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
            playerScript.ApplyDamage(TripleFireDamage);

            gameObject.SetActive(false);
        }

        if (other.gameObject.CompareTag("QuadBALL"))
        {
            Debug.Log("hit");
            playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
            playerScript.ApplyDamage(QuadFireDamage);

            gameObject.SetActive(false);
        }

        if (other.gameObject.CompareTag("15BALL"))
        {
            Debug.Log("hit");
            playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
            playerScript.ApplyDamage(FifteenBallDamage);

            gameObject.SetActive(false);
        }
    }

}
