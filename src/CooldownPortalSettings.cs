using UnityEngine;

/// <summary>
/// Asset holding the timing values shared by cooldown portals.
/// </summary>
[CreateAssetMenu(fileName = "Bi-Dir CD Portal Settings", menuName = "ScriptableObjects/Portals/Bi-Dir CD Portal")]
public class CooldownPortalSettings : ScriptableObject
{
    /// <summary>
    /// Seconds between entering the trigger and teleporting.
    /// </summary>
    public float TeleportDelay; //the delay before teleporting
    /// <summary>
    /// Seconds both ends stay disabled after a teleport.
    /// </summary>
    public float PortalCooldown;//the cooldown time for the portal
    public bool Active; //to check if on cooldown
}
