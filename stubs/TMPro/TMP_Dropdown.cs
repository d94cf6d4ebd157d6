// Stand-in for TMPro.TMP_Dropdown (TextMesh Pro): holds its options and value; onValueChanged fires when the value changes.
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Dropdown : Selectable
    {
    }
}
