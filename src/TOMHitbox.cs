using UnityEngine;

public class TOMHitbox : MonoBehaviour
{
    TOMFSM tomScript;
    // Start is called before the first frame update
    void Start()
    {
        // The hitbox must sit under a TOMFSM object; damage is routed to that boss.
        tomScript = GetComponentInParent<TOMFSM>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("PlayerBullet"))
        {
            tomScript.ApplyDamage(other.GetComponent<Shoot>().bulletDamage);
            // Player bullets are disabled instead of destroyed so they can be reused.
            other.gameObject.SetActive(false);
        }
    }
}
