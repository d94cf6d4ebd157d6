/*
 * Removes its own game object two seconds after starting, once the tagged player is found.
 */
using UnityEngine;

public class AfterburnerTrail : MonoBehaviour
{
    private Player playerScript;
    private GameObject player;

    private float destroyTimer = 2f;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");

        Destroy(gameObject, destroyTimer);
    }
}
