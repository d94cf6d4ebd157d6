using UnityEngine;

public class BossCamera : MonoBehaviour
{
    PlayerCamera cameraScript;
    public GameObject camPosition;

    // Start is called before the first frame update
    void Start()
    {
        // Kept hidden until the player enters the zone.
        camPosition.SetActive(false);
        // Needs an object tagged PlayerCamera in the scene at start.
        cameraScript = GameObject.FindGameObjectWithTag("PlayerCamera").GetComponent<PlayerCamera>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            camPosition.SetActive(true);
            cameraScript.BossCam(camPosition);
        }
    }
}
