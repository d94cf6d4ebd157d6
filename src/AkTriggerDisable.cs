/// <summary>
/// Raises triggerDelegate with a null object whenever this component is disabled.
/// </summary>
public class AkTriggerDisable : AkTriggerBase
{
    void OnDisable()
    {
        if (triggerDelegate != null)
            triggerDelegate(null);
    }
}
