/// <summary>
/// Raises triggerDelegate with the other object on both collision enter and trigger enter, but only
/// when triggerObject is unset or is that object.
/// </summary>
public class AkTriggerCollisionEnter : AkTriggerBase
{
    public UnityEngine.GameObject triggerObject;

    void OnCollisionEnter(UnityEngine.Collision in_other)
    {
        if (triggerDelegate != null)
            if (!triggerObject || triggerObject == in_other.gameObject)
                triggerDelegate(in_other.gameObject);
    }

    void OnTriggerEnter(UnityEngine.Collider in_other)
    {
        if (triggerDelegate != null)
            if (!triggerObject || triggerObject == in_other.gameObject)
                triggerDelegate(in_other.gameObject);
    }
}
