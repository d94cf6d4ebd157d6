/// <summary>
/// Raises triggerDelegate with a null object when a mouse press on this object is released.
/// </summary>
public class AkTriggerMouseUp : AkTriggerBase
{
    void OnMouseUp()
    {
        if (triggerDelegate != null)
            triggerDelegate(null);
    }
}
