using UnityEngine;

/// <summary>
/// Damages the player on every trigger-stay callback while they are alive.
/// </summary>
public class VortexDamage : MonoBehaviour
{
    public float vortexDamage;
    Player playerScript;

    // Start is called before the first frame update
    void Start()
    {
        playerScript = FindObjectOfType<Player>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerStay(Collider other)
    {
        if(other.gameObject.tag == "Player" && playerScript.currentHealth > 0)
        {
            playerScript.ApplyDamage(vortexDamage);
        }
    }
}
