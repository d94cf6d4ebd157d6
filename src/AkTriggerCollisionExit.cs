/// <summary>
/// On collision exit, raises triggerDelegate with the other object when triggerObject is unset or
/// matches it.
/// </summary>
public class AkTriggerCollisionExit : AkTriggerBase
{
    public UnityEngine.GameObject triggerObject;

    void OnCollisionExit(UnityEngine.Collision in_other)
    {
        if (triggerDelegate != null)
            if (!triggerObject || triggerObject == in_other.gameObject)
                triggerDelegate(in_other.gameObject);
    }
}
