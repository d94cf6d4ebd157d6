using UnityEngine;

/// <summary>
/// Marker that switches itself off when the player touches it. TimedTrial reads that state as start
/// or finish.
/// </summary>
public class TimedTrialTrigger : MonoBehaviour
{
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //It just disables itself when the player passes through
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            gameObject.SetActive(false);
        }
    }
}
