/// <summary>
/// Raises triggerDelegate with a null object whenever this component is enabled.
/// </summary>
public class AkTriggerEnable : AkTriggerBase
{
    void OnEnable()
    {
        if (triggerDelegate != null)
            triggerDelegate(null);
    }
}
