using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;


/// <summary>
/// This script should be placed on the primary ScrollRect component of the item list.
/// It enusres that the selected item is always shown in view without requiring manual scroll positioning.
/// </summary>
public class MoveScrollRect : MonoBehaviour
{
    RectTransform scrollRectTransform;
    RectTransform contentPanel;
    RectTransform selectedRectTransform;

    GameObject lastSelected;

    // Start is called before the first frame update
    void Start()
    {
        //This is retrieved from the scene at Start to ensure it works
        scrollRectTransform = GetComponent<RectTransform>();
        contentPanel = GetComponent<ScrollRect>().content;
    }

    void Update()
    {
        // Follows whatever the EventSystem has selected, so keyboard and gamepad navigation also
        // drive the scroll.
        GameObject selected = EventSystem.current.currentSelectedGameObject;

        //Checks to see if something is actually selected
        if (selected == null)
        {
            return;
        }

        //Checks to see if selected items are children of content panel
        if (selected.transform.parent != contentPanel.transform)
        {
            return;
        }

        //Checks to see if current item is already the one selected
        if (selected == lastSelected)
        {
            return;
        }
        // Reached only when a new direct child of the content panel is selected, so a held
        // selection leaves manual scrolling alone.
        selectedRectTransform = selected.GetComponent<RectTransform>();

        //The current ending position of the scrollRect
        float rectEnd = Mathf.Abs(selectedRectTransform.anchoredPosition.x) + selectedRectTransform.rect.width;

        //The current end of the scrollRect box (the visible area)
        float viewEnd = -contentPanel.anchoredPosition.x + scrollRectTransform.rect.width;

        //The current start of the scrollRect box
        float viewStart = -contentPanel.anchoredPosition.x;

        // Item past the right edge: content moves left so the item's right edge meets the view's
        // right edge. E.g. item x 500, width 100, view width 400 gives content x -200.
        if (rectEnd > viewEnd)
        {
            //First calculate how big the gap of unseen area of the rect is
            float diff = rectEnd - scrollRectTransform.rect.width;
            contentPanel.anchoredPosition = new Vector2(-diff, contentPanel.anchoredPosition.y);
        } else if (Mathf.Abs(selectedRectTransform.anchoredPosition.x) < viewStart)
        {
            // Item left of the view start: content moves so the item's left edge sits at the
            // view's left edge.
            contentPanel.anchoredPosition = new Vector2(-Mathf.Abs(selectedRectTransform.anchoredPosition.x), contentPanel.anchoredPosition.y);
        }

        // Set only after the checks above pass, so later frames with the same selection do
        // nothing.
        lastSelected = selected;
    }
}
