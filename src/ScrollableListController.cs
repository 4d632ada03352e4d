using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Scrolls only while a drag is active and a direction flag is set; MoveLeft/MoveRight set a flag
/// and StopMoving clears both.
/// </summary>
public class ScrollableListController : MonoBehaviour {

	public float incrementValue = 0.1f;
	public Scrollbar slider;
	public ScrollRect scrollrect;
	private bool MOVELEFT;
	private bool MOVERIGHT;
	private RectTransform content;
	
	public void MoveRight(){
		content = scrollrect.GetComponent<ScrollRect>().content;
		MOVERIGHT = true;
	}
	public void MoveLeft(){
		content = scrollrect.GetComponent<ScrollRect>().content;
		MOVELEFT = true;
	}
	public void StopMoving(){
		MOVERIGHT = false;
		MOVELEFT = false;
	}

	private float ScrollableWidth(){
		RectTransform view = scrollrect.viewport != null ? scrollrect.viewport : (RectTransform)scrollrect.transform;
		return content.sizeDelta.x - view.rect.width;
	}
	
	private void Update ()
    {
		// A strip no wider than its view can't scroll, so nothing moves.
		if ((MOVELEFT || MOVERIGHT) && ImageSelector.draggingThumbnails && ScrollableWidth() <= 0f) {
			return;
		}
		if (MOVELEFT && slider.value > 0f && (ImageSelector.draggingThumbnails)) {
			// Dividing by the scrollable width (content minus viewport) keeps the strip's speed in pixels steady whatever its
			// length, matching the pixel offset given to the dragged thumbnails below, so they
			// stay level with the scrolling strip.
			slider.value -= incrementValue*Time.deltaTime/ScrollableWidth();
			foreach(ImageBlueCat t in ImageSelector.currentlySelected){
				t.gameObject.GetComponent<RectTransform>().anchoredPosition -= new Vector2(incrementValue*Time.deltaTime*1f, 0f);
			}

		} else if (MOVERIGHT && slider.value < 1f && (ImageSelector.draggingThumbnails)) {
			slider.value += incrementValue*Time.deltaTime/ScrollableWidth();
			foreach (ImageBlueCat t in ImageSelector.currentlySelected) {
				t.gameObject.GetComponent<RectTransform> ().anchoredPosition += new Vector2 (incrementValue * Time.deltaTime * 1f, 0f);
			}
		}
		// A step can carry the value past 0 or 1, so it is clamped back to the ends afterwards.
		if (MOVERIGHT && slider.value > 1f && (ImageSelector.draggingThumbnails)) {
			slider.value = 1f;
		} else if (MOVELEFT && slider.value < 0f && (ImageSelector.draggingThumbnails)) {
			slider.value = 0f;
		}
	
		
	}
}
