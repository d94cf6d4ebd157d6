using UnityEngine;

/// <summary>
/// Mine that, once SpawnExplosion is called, keeps its explosion collider active for 0.5 s and then
/// destroys itself.
/// </summary>
public class TripMine : MonoBehaviour
{
    public GameObject ExplosionCollider;
    public GameObject ExplosionVFX;
    bool explode = false;
    float explodeTimer = .5f;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (explode == true)
        {
            ExplosionCollider.SetActive(true);
            explodeTimer -= Time.deltaTime;
            if (explodeTimer <= 0)
            {
                // Deactivated before Destroy, so the collider is off on the frame the mine is
                // removed.
                ExplosionCollider.SetActive(false);
                Destroy(this.gameObject);
            }
        }
    }

    public void SpawnExplosion()
    {
        explode = true;
        ExplosionVFX.SetActive(true);
    }
}
