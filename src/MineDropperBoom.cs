using UnityEngine;

public class MineDropperBoom : MonoBehaviour
{
    Player playerScript;
    public float damage;

    void Start()
    {
        // The player is looked up once at start; at least one object tagged Player must exist by
        // then.
        playerScript = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    private void OnTriggerEnter(Collider other)
    {
        // Damages the player when the player's collider enters the blast.
        if (other.gameObject.CompareTag("Player"))
            playerScript.ApplyDamage(damage);
    }
}
