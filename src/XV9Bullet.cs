using UnityEngine;

/// <summary>
/// Projectile that homes on a transform each frame and destroys itself on arrival without dealing
/// damage here.
/// </summary>
public class XV9Bullet : MonoBehaviour
{
    public Transform target;

    public float speed = 5f;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Seek (Transform _target)
    {
        target = _target;
    }

    // Update is called once per frame
    void Update()
    {
        // A target destroyed in flight ends the bullet.
        if (target == null)
        {
            Destroy(gameObject);
            return;
        }

        Vector3 dir = target.position - transform.position;
        float distanceThisFrame = speed * Time.deltaTime;

        gameObject.transform.LookAt(target);

        // Arrival is when the remaining distance fits within one frame's step, so the bullet never
        // overshoots.
        if (dir.magnitude <= distanceThisFrame)
        {
            HitTarget();
            return;
        }

        transform.Translate(dir.normalized * distanceThisFrame, Space.World);
    }

    void HitTarget()
    {
        Destroy(gameObject);
    }
}
