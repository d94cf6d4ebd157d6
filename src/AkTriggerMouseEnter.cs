/// <summary>
/// Raises triggerDelegate with a null object when the mouse starts hovering over this object.
/// </summary>
public class AkTriggerMouseEnter : AkTriggerBase
{
    void OnMouseEnter()
    {
        if (triggerDelegate != null)
            triggerDelegate(null);
    }
}
