// Stand-in for UnityEngine.Playables: src/ only imports the namespace (DataWalHPManager, TurnOnLevelOBJ) and uses none
// of its types, so this one component stands for it.
namespace UnityEngine.Playables
{
    public class PlayableDirector : Behaviour { }
}
