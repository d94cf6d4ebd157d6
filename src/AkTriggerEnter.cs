/// <summary>
/// On trigger enter, raises triggerDelegate with the other object when triggerObject is unset or
/// matches it.
/// </summary>
public class AkTriggerEnter : AkTriggerBase
{
    public UnityEngine.GameObject triggerObject;

    void OnTriggerEnter(UnityEngine.Collider in_other)
    {
        if (triggerDelegate != null)
            if (!triggerObject || triggerObject == in_other.gameObject)
                triggerDelegate(in_other.gameObject);
    }
}
