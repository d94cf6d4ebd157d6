// Stand-in for TMPro.TMP_Dropdown (TextMesh Pro): src/ only declares fields of this type, so it is a plain Selectable.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Dropdown : Selectable
    {
    }
}
