/*
 * After a delay, moves the horizontal scrollbar value down each frame until it reaches 0, then
 * waits again and resets it to 1. Dragging pauses this through the drag handlers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class AutoScroll : MonoBehaviour, IBeginDragHandler,IEndDragHandler{

	public ScrollRect autoScrollRect;
	public bool ableToAutoScroll =true;
	public float autoScrollSpeed=1f;
	public float origTimeToAutoScroll=3f;
	float timeToAutoScroll;
	public float origTimeToReturnToStart=3f;
	float timeToReturnToStart;

	// Use this for initialization
	void Start () {
	
		// Uses a ScrollRect on the same GameObject when none is assigned in the Inspector.
		if(autoScrollRect==null)
		{
			autoScrollRect=GetComponent<ScrollRect>();
		}
		timeToAutoScroll=origTimeToAutoScroll;
		timeToReturnToStart=origTimeToReturnToStart;
	}

	// Update is called once per frame
	void Update () {
	
		if(ableToAutoScroll)
		{
			if(autoScrollRect.horizontalScrollbar.value<=0)
			{
				if(timeToReturnToStart<=0)
				{
					// Setting 1 jumps back to the start, where the initial delay is waited again.
					autoScrollRect.horizontalScrollbar.value=1;
					timeToReturnToStart=origTimeToReturnToStart;
					timeToAutoScroll=origTimeToAutoScroll;
				}
				else
				{
					timeToReturnToStart-=Time.deltaTime;
				}
			}
			else
			{
				if(timeToAutoScroll<=0)
				{
					// Speed is scrollbar units per second, so a speed of 1 crosses the whole range
					// in one second.
					autoScrollRect.horizontalScrollbar.value-=autoScrollSpeed*Time.deltaTime;
				}
				else
				{
					timeToAutoScroll-=Time.deltaTime;
				}
			}
		}
		else
		{
			// Keeps the start delay full while dragging, so scrolling resumes only after the whole
			// delay once the drag ends.
			timeToAutoScroll=origTimeToAutoScroll;
		}
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		ableToAutoScroll=false;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		ableToAutoScroll=true;
	}
}
