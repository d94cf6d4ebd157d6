/*
 * Base portal component that has an enabled flag and start and end transforms; Teleport and
 * OnTriggerEnter are empty virtuals for subclasses to fill.
 */
using UnityEngine;

public class Portal : MonoBehaviour
{
    /// <summary>
    /// Protected and serialized, so the inspector sets the starting state and subclasses can read
    /// it directly.
    /// </summary>
    [SerializeField]
    protected bool portalEnabled;

    [Header("Portal Start and End")]
    public Transform StartCollider;
    public Transform EndLocation;

    public bool GetPortalState()
    {
        return portalEnabled;
    }

    public void Enable()
    {
        portalEnabled = true;
    }

    public void Disable()
    {
        portalEnabled = false;
    }
    public virtual void Teleport(GameObject obj)
    {

    }
    public virtual void OnTriggerEnter(Collider collision)
    {

    }
}
