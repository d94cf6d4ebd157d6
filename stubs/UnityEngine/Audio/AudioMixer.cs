// Stand-in for UnityEngine.Audio: src/ only imports the namespace (ObjTrackerCollision, SaveGame) and uses none of its types,
// so this one type stands for it.
namespace UnityEngine.Audio
{
    public class AudioMixer : Object { }
}
