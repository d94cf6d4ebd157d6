// Stand-in for PathCreation: src/ only imports its namespace (WallDestroyScript) and uses none of its types, so this one
// component stands for the library.
namespace PathCreation
{
    public class PathCreator : UnityEngine.MonoBehaviour { }
}
