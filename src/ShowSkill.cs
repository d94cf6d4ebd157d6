/*
 * Shows this object's first child while the pointer is over the object or while it is selected,
 * and hides the child on exit or deselect. At Start, First is activated only if this object is
 * named "Greater Restoration"; on any other object First is cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ShowSkill : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
{
    Transform showSkill;
    public GameObject First;
    public GameObject FirstMain;
    public GameObject Canvas;
    private bool tf = false;

    // Start is called before the first frame update
    void Start()
    {
        showSkill = GetComponent<Transform>();
        // Needs at least one child, since child 0 is the panel that the four handlers switch on
        // and off.
        showSkill = showSkill.GetChild(0);
        if (showSkill.parent.name != "Greater Restoration")
        {
            First = null;
            return;
        }
        First.gameObject.SetActive(true);
    }

    public void OnPointerEnter(PointerEventData pointerEventData)
    {
        showSkill.gameObject.SetActive(true);
    }

    public void OnSelect(BaseEventData eventData)
    {
        showSkill.gameObject.SetActive(true);
    }

    public void OnDeselect(BaseEventData eventData)
    {
        showSkill.gameObject.SetActive(false);
    }

    public void OnPointerExit(PointerEventData pointerEventData)
    {
        showSkill.gameObject.SetActive(false);
    }
}
