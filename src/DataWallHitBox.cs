/*
 * Passes damage from colliding player bullets to the DataWallFSM found on this object or a parent.
 */
using UnityEngine;

public class DataWallHitBox : MonoBehaviour
{

   private DataWallFSM dataWallScript;

    private void Start()
    {
        dataWallScript = gameObject.GetComponentInParent<DataWallFSM>();
    }
    private void Update()
    {
        
    }
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("PlayerBullet"))
        {
            dataWallScript.ApplyDamage(collision.gameObject.GetComponent<Shoot>().bulletDamage);
        }
    }
}
