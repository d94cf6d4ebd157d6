/// <summary>
/// Component with no members; at most one may sit on a game object.
/// </summary>
[UnityEngine.DisallowMultipleComponent]
public class AkTerminator : UnityEngine.MonoBehaviour
{
}
