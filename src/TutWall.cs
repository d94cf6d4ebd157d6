/*
 * Polls the tagged Player's TutorialCheck flag every frame and destroys this wall object once it
 * becomes true.
 */
using UnityEngine;

public class TutWall : MonoBehaviour
{
    public Player playerScript;
    public GameObject player;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        playerScript = player.GetComponent<Player>();
    }

    void Update()
    {
        if(playerScript.TutorialCheck == true)
        {
            Destroy(this.gameObject);
        }
    }
}
