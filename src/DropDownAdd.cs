using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Scrolls the ScrollRect so the selected item stays in view during keyboard or gamepad navigation.
/// </summary>
public class DropDownAdd : MonoBehaviour, IUpdateSelectedHandler
{

	private static float SCROLL_MARGIN = 0.3f;
	private ScrollRect sr;

	public void Awake()  
	{
		sr = gameObject.GetComponent<ScrollRect>(); //The object upon which the script is attached must be the ScrollRect
	}

	public void OnUpdateSelected(BaseEventData eventData)
	{
		float contentHeight = sr.content.rect.height;
		float viewportHeight = sr.viewport.rect.height;
		// Item edges are localPosition.y plus or minus half the height, which matches a centered
		// pivot on a direct child of content.
		float localItemCenterY = eventData.selectedObject.transform.localPosition.y;
		float itemTopY = localItemCenterY + eventData.selectedObject.GetComponent<RectTransform>().rect.height / 2f;
		float itemBottomY = localItemCenterY - eventData.selectedObject.GetComponent<RectTransform>().rect.height / 2f;

		// Viewport bottom in content space: normalized y 1 gives -viewportHeight, and 0 gives
		// -contentHeight.
		float offsetCompensation = ((contentHeight - viewportHeight) * sr.normalizedPosition.y) - contentHeight;
		float viewportTopY = offsetCompensation + viewportHeight;
		float viewportBottomY = offsetCompensation;

		float newY;

		if (itemTopY > viewportTopY) //Item top beyond top of the viewport means item is above, thus we need to scroll down
			newY = itemTopY - viewportHeight + (eventData.selectedObject.GetComponent<RectTransform>().rect.height * SCROLL_MARGIN); //Locate the item at the bottom of the viewport, with SCROLL_MARGIN additional scroll
		else if (itemBottomY < viewportBottomY) //Item bottom beyond bottom of viewport means the item is below, thus we need to scroll up
			newY = itemBottomY - (eventData.selectedObject.GetComponent<RectTransform>().rect.height * SCROLL_MARGIN); //Locate the item at the top of the viewport, with SCROLL_MARGIN additional scroll
		else //Otherwise, no scrolling needed
			return;

		// The inverse of the offset formula. For example, content 1000, viewport 200 and newY -600
		// give 400/800 = 0.5.
		float newNormalizedY = (newY + contentHeight) / (contentHeight - viewportHeight); //Convert the calculated Y in world units into normalized position

		// The horizontal position is always reset to 0.
		this.sr.normalizedPosition = new Vector2(0f, Mathf.Clamp01(newNormalizedY)); //Clamp, since going beyond (0, 1) constraints would be meaningless and locate the item faraway from it's actual place
	}
}
