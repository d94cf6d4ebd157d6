/*
 * Keeps this object on the player's position in every scene except build index 0, looking the
 * player up on the first frame it runs in such a scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FollowPlayer : MonoBehaviour
{
    public GameObject player;
    static FollowPlayer script;
    bool updateCalled = false;


    void Awake()
    {

    }

    private void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (SceneManager.GetActiveScene().buildIndex != 0)
        {
            if (updateCalled == false)
            {
                // The lookup runs once, and the found reference is reused on every later frame.
                player = GameObject.FindGameObjectWithTag("Player");
                updateCalled = true;
            }

            this.transform.position = player.transform.position;
        } 

    }
}
