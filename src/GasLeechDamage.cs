/*
 * Once the player touches the gas, drains them every physics step until the parent GasLeech's
 * damageTimer runs out, then restores that timer. The countdown is kept on the parent, so child
 * triggers share it.
 */
using UnityEngine;

public class GasLeechDamage : MonoBehaviour
{
    GameObject player;
    Player thePlayer;
    public float leechDamage;
    GasLeech gasLeech;
    public bool takeDamage;
    float timerReset;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        thePlayer = player.GetComponent<Player>();
        gasLeech = GetComponentInParent<GasLeech>();
        // Stores the starting countdown so it can be restored after each drain.
        timerReset = gasLeech.damageTimer;
    }
    private void FixedUpdate()
    {
        if (takeDamage)
        {
            gasLeech.damageTimer -= Time.deltaTime;
            // Damage is applied per fixed step, so the total drain depends on the physics rate and
            // on the length of damageTimer.
            thePlayer.ApplyDamage(leechDamage);
        }

        if(gasLeech.damageTimer <= 0)
        {
            takeDamage = false;
            gasLeech.damageTimer = timerReset;
        }
    }
    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            takeDamage = true;
        }
    }
}
