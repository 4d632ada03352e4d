/*
 * Switches the graphics of this ScrollRect's sibling objects between onTopMaterial with masking
 * off and their default material with masking on. BeginDragging and EndDragging set a static drag
 * flag and start the coroutine that does the switch. The flag is shared by every instance, so
 * TurnOnScrollRect does nothing on any of them while a drag is in progress. TurnOffScrollRect
 * always disables the ScrollRect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


[RequireComponent(typeof(ScrollRect))]
public class ScrollRectToggler : MonoBehaviour
{
    public Material onTopMaterial;
    /// <summary>
    /// Static, so a drag begun on one instance blocks TurnOnScrollRect on every instance.
    /// </summary>
    private static bool touchDown;

    /// <summary>
    /// On a drag start, only siblings that carry ImageBlueCat are changed, and selected ones are
    /// lifted on top. On a drag end, every sibling is reset.
    /// </summary>
    public IEnumerator ChangeThumbnailRenderOrder(bool beginDrag)
    {
        yield return new WaitForEndOfFrame(); // or yield return null to delay exactly one frame

        if (beginDrag)
        {
            for (int i = 0; i < transform.parent.childCount; i++)
            {
                // The parent's children include this object itself.
                ImageBlueCat child = transform.parent.GetChild(i).GetComponent<ImageBlueCat>();
                if (child != null)
                {
                    if (ImageSelector.currentlySelected.Contains(child))
                    {
                        //set to on top
                        RawImage[] r = transform.parent.GetChild(i).GetComponentsInChildren<RawImage>();
                        Image[] t = transform.parent.GetChild(i).GetComponentsInChildren<Image>();
                        foreach (RawImage y in r)
                        {
                            y.material = onTopMaterial;
                            // With maskable off, the graphic can draw outside the scroll view's
                            // mask while it is dragged.
                            y.maskable = false;
                        }
                        foreach (Image y in t)
                        {
                            y.material = onTopMaterial;
                            y.maskable = false;
                        }
                    }
                    else
                    {
                        //set to below
                        RawImage[] r = transform.parent.GetChild(i).GetComponentsInChildren<RawImage>();
                        Image[] t = transform.parent.GetChild(i).GetComponentsInChildren<Image>();
                        foreach (RawImage y in r)
                        {
                            // A null material makes the graphic fall back to its default material.
                            y.material = null;
                            y.maskable = true;
                        }
                        foreach (Image y in t)
                        {
                            y.material = null;
                            y.maskable = true;
                        }
                    }
                }
            }
        }
        else
        {
            // Siblings without ImageBlueCat are reset here too.
            for (int i = 0; i < transform.parent.childCount; i++)
            {
                //set to below
                RawImage[] r = transform.parent.GetChild(i).GetComponentsInChildren<RawImage>();
                Image[] t = transform.parent.GetChild(i).GetComponentsInChildren<Image>();
                foreach (RawImage y in r)
                {
                    y.material = null;
                    y.maskable = true;
                }
                foreach (Image y in t)
                {
                    y.material = null;
                    y.maskable = true;
                }
            }
        }

        yield return null;
    }
    
    public void BeginDragging(){
		// The flag is set before the coroutine starts, so a TurnOnScrollRect call in this same
		// frame already sees it.
		touchDown = true;
		StartCoroutine (ChangeThumbnailRenderOrder (true));
	}

	public void EndDragging(){
		touchDown = false;
		StartCoroutine (ChangeThumbnailRenderOrder (false));
	}

	void Start()
	{
	}

    public void TurnOffScrollRect()
    {
        GetComponent<ScrollRect>().enabled = false;
    }

    public void TurnOnScrollRect()
    {
        // A call made during a drag is dropped, and nothing here re-enables the ScrollRect after
        // the drag ends.
        if(!touchDown)GetComponent<ScrollRect>().enabled = true;

    }
}
