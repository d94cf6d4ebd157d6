/// <summary>
/// Raises triggerDelegate with a null object when the mouse is pressed over this object.
/// </summary>
public class AkTriggerMouseDown : AkTriggerBase
{
    void OnMouseDown()
    {
        if (triggerDelegate != null)
            triggerDelegate(null);
    }
}
