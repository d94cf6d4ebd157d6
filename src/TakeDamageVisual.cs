using UnityEngine;

/// <summary>
/// On a child of the Player: turns the screen red for a moment each time the player is hit.
/// </summary>
public class TakeDamageVisual : MonoBehaviour
{
    // the red full-screen overlay
    public GameObject damageFlash;
    public float flashTime = 0.15f;

    private float flashTimer;

    void Start()
    {
        damageFlash.SetActive(false);
    }

    void Update()
    {
        if (flashTimer > 0)
        {
            flashTimer -= Time.deltaTime;
            if (flashTimer <= 0)
            {
                damageFlash.SetActive(false);
            }
        }
    }

    // Called by Player.ApplyDamage; a new hit restarts the flash.
    public void DamagedTrue()
    {
        damageFlash.SetActive(true);
        flashTimer = flashTime;
    }
}
