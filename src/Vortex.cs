/*
 * Pulls the player toward this object's centre while they stay inside its trigger.
 */
using UnityEngine;

public class Vortex : MonoBehaviour
{
    GameObject player;
    public float speed;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    void OnTriggerStay(Collider other)
    {
        if(other.gameObject.tag =="Player")
        {
            // MoveTowards moves at most speed units per call and never overshoots the centre.
            player.transform.position = Vector3.MoveTowards(player.transform.position, transform.position, speed);
        }
    }
}
