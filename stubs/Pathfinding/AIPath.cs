// Stand-in for the A* Pathfinding Project: src/ only imports its namespace (GeneratorScript, BaseMobAggro) and uses none
// of its types, so this one component stands for the library.
namespace Pathfinding
{
    public class AIPath : UnityEngine.MonoBehaviour { }
}
