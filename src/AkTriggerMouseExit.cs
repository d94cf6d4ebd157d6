/// <summary>
/// Raises triggerDelegate with a null object when the mouse stops hovering over this object.
/// </summary>
public class AkTriggerMouseExit : AkTriggerBase
{
    void OnMouseExit()
    {
        if (triggerDelegate != null)
            triggerDelegate(null);
    }
}
