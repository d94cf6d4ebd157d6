using System.Collections;
using UnityEngine;

/// <summary>
/// Beacon whose trigger is shrunk and moved away after destroyTime instead of being disabled or
/// destroyed.
/// </summary>
public class RokoBeacon : MonoBehaviour
{
    public float destroyTime;
    public SphereCollider colliders;
    float radius;
    Vector3 center;

    void Awake()
    {
        radius = colliders.radius;
        center = colliders.center;
    }

    void Start()
    {
        StartCoroutine(DisableObject(destroyTime));
        AkSoundEngine.PostEvent("Play_RB", gameObject);
        colliders.GetComponent<Collider>();

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// For pooled reuse; it restores the radius and center and starts another timer.
    /// </summary>
    public void OnObjectSpawn()
    {
        colliders.radius = radius;
        colliders.center = center;
        StartCoroutine(DisableObject(destroyTime));
    }

    IEnumerator DisableObject(float timer)
    {
        yield return new WaitForSeconds(timer);
        // Zero radius with the center 50 units below keeps the collider from touching anything
        // while the object stays active.
        colliders.radius = 0;
        colliders.center = new Vector3(0, -50, 0); 
    }
}
