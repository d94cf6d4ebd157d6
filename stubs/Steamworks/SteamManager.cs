// Stand-in for Steamworks.NET's SteamManager component: Steam counts as initialized unless the host says otherwise.
using UnityEngine;

[DisallowMultipleComponent]
public class SteamManager : MonoBehaviour
{
    public static bool Initialized { get; set; } = true;

    internal static void StandInReset()
    {
        Initialized = true;
    }
}
