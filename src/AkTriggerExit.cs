/// <summary>
/// On trigger exit, raises triggerDelegate with the other object when triggerObject is unset or
/// matches it.
/// </summary>
public class AkTriggerExit : AkTriggerBase
{
    public UnityEngine.GameObject triggerObject;

    void OnTriggerExit(UnityEngine.Collider in_other)
    {
        if (triggerDelegate != null)
            if (!triggerObject || triggerObject == in_other.gameObject)
                triggerDelegate(in_other.gameObject);
    }
}
