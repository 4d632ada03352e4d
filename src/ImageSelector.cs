/*
 * Handles selection, keyboard navigation and drag reordering of thumbnails in a timeline, with one
 * component on each thumbnail. All instances share static sets: allMySelectables gets each
 * thumbnail as it wakes, and currentlySelected holds the chosen ones. Each instance's selected
 * flag and its child Images named Selected, Normal and Highlighted carry its own state and look.
 * Clicks and keys go through OnClickDown, the Click* stepping methods and the range helpers, which
 * update flags and set and then pass the chosen thumbnail's button and slash-normalized imageURL
 * to localGallery.clickedButton. Dragging moves every selected thumbnail with the pointer and
 * shows drop indicators; on release MoveSibling rewrites the sibling order and the project is
 * marked unsaved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ImageSelector : MonoBehaviour, IPointerClickHandler, IEventSystemHandler, ISelectHandler, IDragHandler, IEndDragHandler {

	/// <summary>
	/// Static, so every thumbnail reads and writes the same sets; being HashSets, adding an already
	/// selected thumbnail again changes nothing.
	/// </summary>
	public static HashSet<ImageBlueCat> allMySelectables = new HashSet<ImageBlueCat> ();
	public static HashSet<ImageBlueCat> currentlySelected = new HashSet<ImageBlueCat> ();

	/// <summary>
	/// Set true when a shift click is handled and cleared at the end of OnClickDown, which uses it
	/// to skip the plain-click and ctrl-toggle branches.
	/// </summary>
	public static bool shiftPressed = false;
    public LocalGallery localGallery;
	public ProjectManager projectManager;
	public bool selected; // if the current variable is actually selected

	public GameObject timelineContent;
	/// <summary>
	/// Set by each stepping method and cleared in LateUpdate, so once one instance has stepped, any
	/// Update still to run in the same frame will not step again on an arrow key.
	/// </summary>
	private static bool steppedThisFrame = false;
	private bool isCurrentlySelectedObject;
	/// <summary>
	/// Per-instance latch set on Delete key down and cleared on key up, so holding Delete closes
	/// images only once per press.
	/// </summary>
	private bool pressedDelete;
	/// <summary>
	/// Static frame number of the last handled Delete, so only one thumbnail reacts to Delete in a
	/// given frame.
	/// </summary>
	private static int lastDeleteFrame = -1;
	private static bool wrapAround = true;
	/// <summary>
	/// Static switch changed through SetDisableArrowKeysBecauseOfPopUpInputSelection; while true,
	/// Update ignores the arrow keys.
	/// </summary>
	private static bool disableArrowKeysBecauseOfPopUpInputSelection = false;

	public InputFieldNavigation inputManager;

	private RectTransform rectTransform;
	public ThumbnailSorter thumbnailSorter;
	private Canvas canvas;
	private int siblingIndex;

	public Scrollbar timelineScroll;
	public static bool draggingThumbnails = false;

	private void Awake ()
	{
		allMySelectables.Add (gameObject.GetComponent<ImageBlueCat> ());
		rectTransform = GetComponent<RectTransform> ();
		// Its scale factor is used in OnDrag to turn pointer movement into canvas units.
		canvas = GetComponentInParent<Canvas> ();
		siblingIndex = transform.GetSiblingIndex ();
	}

	private void Update ()
	{
		// Only the thumbnail the gallery's selection manager reports as current handles keys;
		// every other instance leaves Update here, so a key press acts once rather than once per
		// thumbnail.
		isCurrentlySelectedObject = localGallery.selectionManager.currentSelectedGameObject == gameObject;
		if (!isCurrentlySelectedObject)
		{
			return;
		}

		// Arrows act on key up, and only when no step happened yet this frame, the input manager
		// allows left/right switching, and no pop-up has disabled them.
		if (!steppedThisFrame && !inputManager.LrSwitchShouldBeDisabled () && !disableArrowKeysBecauseOfPopUpInputSelection)
		{
			if (Input.GetKeyUp (KeyCode.RightArrow))
			{
				ClickNextImage ();
			}
			else if (Input.GetKeyUp (KeyCode.LeftArrow))
			{
				ClickPreviousImage ();
			}
		}

		// End or Home with shift extends the selection to the last or first child through
		// AddAllImagesFromTo; without shift it jumps there and replaces the selection, and the
		// scrollbar is pinned to 1 or 0 either way.
		if (Input.GetKeyDown (KeyCode.End) && !inputManager.anyInputFieldFocused ())
		{
			if (Input.GetKey (KeyCode.LeftShift) || Input.GetKey (KeyCode.RightShift))
			{
				AddAllImagesFromTo (timelineContent.transform.childCount - 1);
				timelineScroll.value = 1f;
			}
			else
			{
				ClickLastImage ();
				timelineScroll.value = 1f;
			}
		}

		if (Input.GetKeyDown (KeyCode.Home) && !inputManager.anyInputFieldFocused ())
		{
			if (Input.GetKey (KeyCode.LeftShift) || Input.GetKey (KeyCode.RightShift))
			{
				AddAllImagesFromTo (0);
				timelineScroll.value = 0f;
			}
			else
			{
				ClickFirstImage ();
				timelineScroll.value = 0f;
			}
		}

		// Ctrl+A selects every thumbnail unless an input field has focus.
		if (Input.GetKey (KeyCode.LeftControl) || Input.GetKey (KeyCode.RightControl))
		{
			if (Input.GetKeyDown (KeyCode.A) && !inputManager.anyInputFieldFocused ())
			{
				Debug.Log ("ctrl + A was pressed");
				SelectAll ();
			}
		}

		// Four guards: the per-instance latch, a fresh key down, no focused input field, and no
		// other thumbnail having handled Delete this frame.
		if (!pressedDelete && Input.GetKeyDown (KeyCode.Delete) && !inputManager.anyInputFieldFocused () && Time.frameCount != lastDeleteFrame)
		{
			lastDeleteFrame = Time.frameCount;
			pressedDelete = true;
			Debug.Log ("pressed Delete at frame " + Time.frameCount + ", pressedDelete is " + pressedDelete + ". I am " + gameObject.name + " with parent: " + gameObject.transform.parent.gameObject.name);
			localGallery.selectionManager.closeSelectedImages ();
		}

		if (Input.GetKeyUp (KeyCode.Delete))
		{
			Debug.Log ("GetKeyUp of Delete was called, pressedDelete is switched back to false");
			pressedDelete = false;
		}
	}

	private void LateUpdate ()
	{
		// Runs after every Update of the frame, so the step guard resets once per frame.
		steppedThisFrame = false;
	}

	public void OnClickDown() // this mess is neccesairy because otherwise the ctrl + shift and ctrl and shift functions dont work 
	{

		// Shift extends the selection from the nearest selected thumbnail to this one and marks
		// the click as a shift click, so the branches below leave that range alone.
		if (Input.GetKey (KeyCode.LeftShift)|| Input.GetKey (KeyCode.RightShift))
		{
			shiftPressed = true;
			AddAllImagesFromTo (gameObject.transform.GetSiblingIndex());
		}


		// A plain click clears every selection and keeps only this thumbnail. A ctrl click on an
		// already selected thumbnail removes it only while more than one is selected;
		// ctrl-clicking the sole selection (Count 1) falls to the last branch and stays selected.
		// Any other ctrl or shift click adds this thumbnail and switches it to the selected look.
		if (!Input.GetKey (KeyCode.LeftControl) && !Input.GetKey (KeyCode.RightControl) && !shiftPressed) {
			DeselectAll ();
			selected = true;
			currentlySelected.Add (gameObject.GetComponent<ImageBlueCat>());
		} 
		else if (!shiftPressed && selected && currentlySelected.Count > 1)
			{
							currentlySelected.Remove (gameObject.GetComponent<ImageBlueCat>());
							Deselect ();
							deselectImage (gameObject.GetComponentsInChildren<Image> (true));
			} 
		else 
		{
		currentlySelected.Add (gameObject.GetComponent<ImageBlueCat>());
		selectImage (gameObject.GetComponentsInChildren<Image> (true));
		selected = true;
		}


		// if the button is clicked, load the image from the imageURL and show it
		localGallery.clickedButton (gameObject.GetComponent<Button> (), gameObject.GetComponent<ImageBlueCat> ().imageURL.Replace(@"\","/"));
		// Cleared so the next click starts without shift state, which ThumbnailClicked may also
		// have set.
		shiftPressed = false;
	}



 // the navigation functions for the arrow keys depending on the selection mode 
	public void ClickLastImage () 
	{
		// An empty timeline has nothing to select.
		if (timelineContent.transform.childCount <= 0) 
		{
			return;
		}

		// used for hold down
		steppedThisFrame = true;
		// Clearing first makes the last thumbnail the only selection.
		DeselectAll ();

		GameObject imageOfLastIndex = timelineContent.transform.GetChild (timelineContent.transform.childCount - 1).gameObject;
		imageOfLastIndex.GetComponent<ImageSelector> ().selected = true;
		currentlySelected.Add (imageOfLastIndex.GetComponent<ImageBlueCat> ());

		localGallery.clickedButton (imageOfLastIndex.GetComponent<Button> (), imageOfLastIndex.GetComponent<ImageBlueCat> ().imageURL.Replace(@"\","/"));
		timelineScroll.value = 1f;
	}

	public void ClickNextImage () 
	{
		if (timelineContent.transform.childCount <= 0) 
		{
			return;
		}

		// used for hold down
		steppedThisFrame = true;
		DeselectAll ();

		// if the index of the current image is smaller then the number of images in the timeline 
		if (timelineContent.transform.childCount > gameObject.transform.GetSiblingIndex () + 1) 
		{
			// The step is taken from this thumbnail's own sibling index, read as a position in
			// timelineContent; with 10 children, index 8 steps to 9 and index 9 wraps to 0.
			GameObject imageOfNextIndex = timelineContent.transform.GetChild (gameObject.transform.GetSiblingIndex () + 1).gameObject;
			imageOfNextIndex.GetComponent<ImageSelector> ().selected = true;
			currentlySelected.Add (imageOfNextIndex.GetComponent<ImageBlueCat> ());

			localGallery.clickedButton (imageOfNextIndex.GetComponent<Button> (), imageOfNextIndex.GetComponent<ImageBlueCat> ().imageURL.Replace(@"\","/"));
			// The scrollbar advances by one thumbnail's share of its range, e.g. 1/10 = 0.1 with
			// ten children.
			timelineScroll.value = timelineScroll.value + 1 / (float)timelineContent.transform.childCount;

		} else {
			// else it means we are on the last image and have reached the end of the timeline - we go back to the first image then
			if (wrapAround) {
				GameObject imageOfFirstIndex = timelineContent.transform.GetChild (0).gameObject;
				imageOfFirstIndex.GetComponent<ImageSelector> ().selected = true;
				currentlySelected.Add (imageOfFirstIndex.GetComponent<ImageBlueCat> ());

				localGallery.clickedButton (imageOfFirstIndex.GetComponent<Button> (), imageOfFirstIndex.GetComponent<ImageBlueCat> ().imageURL.Replace(@"\","/"));  //load 
				timelineScroll.value = 0;
			}
		}

	}

	public void ClickPreviousImage () { 
		if (timelineContent.transform.childCount <= 0) 
		{
			return;
		}

		// used for hold down
		steppedThisFrame = true;
		DeselectAll ();

		// if the index of the current image is larger then 1 then we are not at the first image - so we go to the previous index
		if (gameObject.transform.GetSiblingIndex () - 1 >= 0) // is actually + 1 -1
		{
			// Index 0 has no previous sibling, so that case wraps to the last child with the
			// scrollbar at 1.
			GameObject imageOfPreviousIndex = timelineContent.transform.GetChild (gameObject.transform.GetSiblingIndex () - 1).gameObject;
			imageOfPreviousIndex.GetComponent<ImageSelector> ().selected = true;
			currentlySelected.Add (imageOfPreviousIndex.GetComponent<ImageBlueCat> ());

			localGallery.clickedButton (imageOfPreviousIndex.GetComponent<Button> (), imageOfPreviousIndex.GetComponent<ImageBlueCat> ().imageURL.Replace(@"\","/"));
			// Moves the scrollbar back by 1/childCount, mirroring ClickNextImage.
			timelineScroll.value = timelineScroll.value - 1/(float)timelineContent.transform.childCount;
		} 
		else {
			// else it means we are on the first image and have reached the start of the timeline - we go to the last image then
			if (wrapAround) {
                GameObject imageOfLastIndex = timelineContent.transform.GetChild(timelineContent.transform.childCount - 1).gameObject;
                imageOfLastIndex.GetComponent<ImageSelector>().selected = true;
                currentlySelected.Add(imageOfLastIndex.GetComponent<ImageBlueCat>());

			localGallery.clickedButton (imageOfLastIndex.GetComponent<Button> (), imageOfLastIndex.GetComponent<ImageBlueCat> ().imageURL.Replace(@"\","/"));
				timelineScroll.value = 1;
			}
		}
	}

    public void ScrollThroughTheImages()
    {
        float direction = Input.mouseScrollDelta.y;

        // One wheel notch (delta.y of 1 or -1) shifts the scrollbar by a tenth of its range;
        // Scrollbar clamps the value to 0..1.
        timelineScroll.value = timelineScroll.value + direction *0.1f;
    }

    public void MoveSibling(GameObject thumbnail, Vector3 mousePosition)
    {
        // Create a list of children to manage ordering
        var children = new List<Transform>();
        // Snapshot of the hierarchy order before any change, compared at the end to decide whether
        // the order changed.
        var originalOrder = new List<Transform>();
        for (int i = 0; i < thumbnail.transform.parent.childCount; i++)
        {
            children.Add(thumbnail.transform.parent.GetChild(i));
            originalOrder.Add(thumbnail.transform.parent.GetChild(i));
        }

        // Sort children based on their positions to ensure correct order
        children.Sort((a, b) => a.position.x.CompareTo(b.position.x));
        // Dragging moved thumbnails through anchoredPosition, so sorting by world x and writing
        // those indices back makes the hierarchy match the screen before the selected block is
        // moved.
        for (int i = 0; i < children.Count; i++)
        {
            children[i].SetSiblingIndex(i);
        }

        // Find the siblings of the thumbnail that need to be shifted
        int thumbnailIndex = children.FindIndex(t => t == thumbnail.transform);
        // The index is only checked to confirm the thumbnail is a child of this parent.
        if (thumbnailIndex == -1)
        {
            Debug.LogError("Dragged thumbnail not found in the list");
            return;
        }

        // We need to manipulate the sibling indeces of all children in the list such that the order works correctly 
        // at first we find all the siblings of the current thumbnail - they will be moved to a position in the list next to each other 
        var selectedSiblings = children.Where(t => t.gameObject.GetComponent<ImageSelector>().selected).ToList();

        // we remove all the siblings of the thumbnail from the list 
        foreach (var sibling in selectedSiblings)
        {
            // selectedSiblings keeps the sorted left-to-right order, so the removed thumbnails go
            // back in as one contiguous block.
            children.Remove(sibling);
        }

        // if there are multiple siblings involved, we just allow to move / insert them to the mouse position 
        // we find the index of the children that is right to the center of the mouse 
        // then we insert the sibling right of this child at this position 
        int rightIndex = children.FindIndex(t => t.position.x > mousePosition.x);

        // if the position to insert is not found we insert the sibling at the end of the list
        if (rightIndex == -1)
        {
            // Example: A,B,C,D at x 0,100,200,300 with B and C selected leave A,D; a mouse at x
            // 350 finds nothing further right, so the block goes last giving A,D,B,C, while a
            // mouse at x 50 finds D at index 1 and the order stays A,B,C,D. Mouse x is compared
            // directly with world x.
            children.InsertRange(children.Count, selectedSiblings);
        }
        else
        {
            // else we insert them at the position where the mouse was positioned
            children.InsertRange(rightIndex, selectedSiblings);
        }

        // Update the sibling indices to ensure correct hierarchy
        for (int i = 0; i < children.Count; i++)
        {
            // Writing the final list back sets the hierarchy order the timeline uses.
            children[i].SetSiblingIndex(i);
        }

        // if the order has changed, the sorting checkmarks are reset
        for (int i = 0; i < originalOrder.Count; i++)
        {
            // The first differing position counts as a change; breaking there runs the reset once.
            if (!originalOrder[i].Equals(children[i]))
            {
                thumbnailSorter.resetSortingCheckmarksAndBools();
                break;
            }
        }
        // Recomputes the parent's layout from the new sibling order now instead of at the next
        // layout pass, so dragged thumbnails snap into place.
        LayoutRebuilder.ForceRebuildLayoutImmediate(thumbnail.transform.parent.GetComponent<RectTransform>());
    }

public void OnEndDrag(PointerEventData eventData)
    {
        draggingThumbnails = false;
        GameObject thumb = eventData.pointerDrag.gameObject;

        // first find the object that is selected - dragging and the other selected objects move along with them
        // the dragged gameobject is NOT REALLY the one that was originally draggged
        for (int i = 0; i < thumb.transform.parent.childCount; i++)
        {
            // The first selected sibling in hierarchy order becomes the anchor for MoveSibling;
            // any child of the same parent works, since the whole selected block moves together.
            ImageSelector t = thumb.transform.parent.GetChild(i).GetComponent<ImageSelector>();

            if (t != null && t.selected)
            {
                thumb = thumb.transform.parent.GetChild(i).gameObject;
                break;
            }
        }

        // move all selected objects around 
        MoveSibling(thumb, Input.mousePosition);
        // Marked unsaved on every drag end, whether or not MoveSibling changed the order.
        projectManager.SetUnsavedChangesTrue();

        // hide the drop indicators of all thumbnails
        foreach (ImageBlueCat image in timelineContent.transform.GetComponentsInChildren<ImageBlueCat>())
        {
            foreach (RawImage indicator in image.GetComponentsInChildren<RawImage>(true))
            {
                // Indicators are found by name here, inactive ones included, whereas OnDrag
                // toggles them by child index.
                if (indicator.gameObject.name.Equals("leftIndicator") || indicator.gameObject.name.Equals("rightIndicator"))
                {
                    indicator.enabled = false;
                }
            }
        }
    }

    public void OnSelect(BaseEventData eventData){ }

    public void Deselect(){
        selected = false;
    }

    public void OnPointerClick(PointerEventData eventData){
        // The release that ends a drag also raises a click; skipping it keeps the drag from
        // changing the selection.
        if (eventData.dragging)
            return;
        OnClickDown ();
    }

    public void SelectAll ()
    {
        // Works on this thumbnail's own parent rather than on timelineContent.
        GameObject parentTimelineContent = gameObject.transform.parent.gameObject;


        // just works if there are images at all
        int amountOfimages = parentTimelineContent.transform.childCount;
        if (amountOfimages == 0) 
        {
            return;
        }

        // Every ImageBlueCat under that parent gets its flag, a set entry and the selected look.
        ImageBlueCat[] allSelectedImages = parentTimelineContent.GetComponentsInChildren<ImageBlueCat> ();

        foreach (ImageBlueCat image in allSelectedImages) 
        {
            currentlySelected.Add (image);
            image.gameObject.GetComponent<ImageSelector> ().selected = true;
        	selected = true;
            Image[] images = image.gameObject.GetComponentsInChildren<Image>(true);
            selectImage(images);
        }
    }

    public void ClickFirstImage () {
        if (timelineContent.transform.childCount <= 0) {
            return;
        }
        // used for hold down
        steppedThisFrame = true;
        DeselectAll();

        // Mirror of ClickLastImage for index 0, with the scrollbar at 0.
        GameObject imageOfFirstIndex = timelineContent.transform.GetChild(0).gameObject;
        imageOfFirstIndex.GetComponent<ImageSelector> ().selected = true;
        currentlySelected.Add (imageOfFirstIndex.GetComponent<ImageBlueCat> ());

        localGallery.clickedButton(imageOfFirstIndex.GetComponent<Button> (), imageOfFirstIndex.GetComponent<ImageBlueCat> ().imageURL.Replace(@"\","/"));
        timelineScroll.value = 0f;
    }
    void Start () {

    }

 public void SelectFromClickedTo()
    {
        GameObject parentTimelineContent = gameObject.transform.parent.gameObject;
        int currentlyClickedIndex = gameObject.transform.GetSiblingIndex();
        // The first selected thumbnail in hierarchy order decides the direction; with none
        // selected, or only the clicked one, nothing happens.
        for (int i = 0; i < parentTimelineContent.transform.childCount; i++)
        {
            // If that thumbnail lies right of the click, everything from the click up to it is
            // selected; e.g. a click at 0 with a selection at 3 selects 0..3.
            if (parentTimelineContent.transform.GetChild(i).gameObject.GetComponent<ImageSelector>().selected && currentlyClickedIndex < i)
            {
                for (int j = currentlyClickedIndex; j <= i; j++)
                {
                    currentlySelected.Add (parentTimelineContent.transform.GetChild(j).gameObject.GetComponent<ImageBlueCat> ());
                    parentTimelineContent.transform.GetChild(j).gameObject.GetComponent<ImageSelector>().selected = true;
                    selected = true;
                    Image[] images = parentTimelineContent.transform.GetChild(j).gameObject.GetComponentsInChildren<Image>(true);
                    selectImage(images);
                }

                return;
            }
            if (parentTimelineContent.transform.GetChild(i).gameObject.GetComponent<ImageSelector>().selected && i < currentlyClickedIndex)
            {
                    // If it lies left, the scan finds the last selected thumbnail between it and
                    // the click and selects from just after that up to the click; e.g. selections
                    // at 2 and 5 with a click at 8 select 6, 7 and 8.
                    int startingIndex = 0;
                for(int j =i; j <= currentlyClickedIndex; j++)
                {
                    if (parentTimelineContent.transform.GetChild(j).gameObject.GetComponent<ImageSelector>().selected)
                    {
                        startingIndex = j; 
                    }
                }
                for (int j = startingIndex + 1; j <= currentlyClickedIndex; j++)
                {
                    currentlySelected.Add (parentTimelineContent.transform.GetChild(j).gameObject.GetComponent<ImageBlueCat> ());
                    parentTimelineContent.transform.GetChild(j).gameObject.GetComponent<ImageSelector>().selected = true;
                    selected = true;
                    Image[] images = parentTimelineContent.transform.GetChild(j).gameObject.GetComponentsInChildren<Image>(true);
                    selectImage(images);
                }

                return;
            }
        }
    }

    // selects all images between the given index and the nearest already selected image
    public void AddAllImagesFromTo(int index)
    {
        GameObject parentTimelineContent = gameObject.transform.parent.gameObject;
        for (int i = 0; i < parentTimelineContent.transform.childCount; i++)
        {
            // The leftmost selected thumbnail decides the direction, so a selection right of index
            // is used only when none lies left of it.
            if (parentTimelineContent.transform.GetChild(i).gameObject.GetComponent<ImageSelector>().selected && index < i)
            {
                for (int j = index; j <= i; j++)
                {
                    currentlySelected.Add (parentTimelineContent.transform.GetChild(j).gameObject.GetComponent<ImageBlueCat> ());
                    parentTimelineContent.transform.GetChild(j).gameObject.GetComponent<ImageSelector>().selected = true;
                    selected = true;
                    Image[] images = parentTimelineContent.transform.GetChild(j).gameObject.GetComponentsInChildren<Image>(true);
                    selectImage(images);
                }

                return;
            }
            if (parentTimelineContent.transform.GetChild(i).gameObject.GetComponent<ImageSelector>().selected && i < index)
            {
                // Unlike SelectFromClickedTo, the scan stops before index and the range includes
                // the anchor; e.g. selections at 2 and 4 with index 6 select 4..6, and re-adding 4
                // leaves the HashSet unchanged.
                int startingIndex = i;
                for (int j = i; j < index; j++)
                {
                    if (parentTimelineContent.transform.GetChild(j).gameObject.GetComponent<ImageSelector>().selected)
                    {
                        startingIndex = j;
                    }
                }
                for (int j = startingIndex; j <= index; j++)
                {
                    currentlySelected.Add (parentTimelineContent.transform.GetChild(j).gameObject.GetComponent<ImageBlueCat> ());
                    parentTimelineContent.transform.GetChild(j).gameObject.GetComponent<ImageSelector>().selected = true;
                    selected = true;
                    Image[] images = parentTimelineContent.transform.GetChild(j).gameObject.GetComponentsInChildren<Image>(true);
                    selectImage(images);
                }

                return;
            }
        }
    }

    public void ThumbnailClicked(PointerEventData eventData){
		// Shift without ctrl replaces the selection with the range; shift with ctrl keeps it and
		// adds the range. shiftPressed stays true until OnClickDown clears it.
		if (Input.GetKey (KeyCode.LeftShift) || Input.GetKey (KeyCode.RightShift)) {
			shiftPressed = true;

			if (!Input.GetKey (KeyCode.LeftControl) && !Input.GetKey (KeyCode.RightControl)) {
				DeselectAll ();
				SelectFromClickedTo ();
			} else {
				SelectFromClickedTo ();
			}
				
			Debug.Log ("OnSelect the sibling index of this object is " + gameObject.transform.GetSiblingIndex () + ", shiftPressed is set to "+ shiftPressed);
		} 
	

		// This final check only logs.
		if (!Input.GetKey (KeyCode.LeftControl) && !Input.GetKey (KeyCode.RightControl) && !shiftPressed) {
			Debug.Log ("no control or shift was pressed in OnSelect");
			return;
		}
    }

public void DeselectAll()
    {
        foreach (ImageBlueCat currentlySelectedImage in currentlySelected)
        {
            // The null check skips thumbnails destroyed while still in the set, since Unity's ==
            // treats destroyed objects as null.
            if (currentlySelectedImage != null)
            {
                // Only selected flags are cleared; images keep their look until selectImage or
                // deselectImage runs.
                currentlySelectedImage.gameObject.GetComponent<ImageSelector>().Deselect();

            }
        }
        // Clearing after the loop avoids changing the set while enumerating it.
        currentlySelected.Clear();
    }

    public static void SetDisableArrowKeysBecauseOfPopUpInputSelection(bool setBool)
    {
        disableArrowKeysBecauseOfPopUpInputSelection = setBool;
    }

    // this unclicks the image by turning off the selected image from the normal image display 
    private void deselectImage(Image[] images){
    	// Children are matched by GameObject name, inactive ones included through the true
    	// argument at the call sites; other names are left untouched.
    	foreach (Image image in images) {
    		if (image.gameObject.name == "Selected") {
    			image.enabled = false;
    		} else if (image.gameObject.name == "Normal") {
    			image.enabled = true;
    		} else if (image.gameObject.name == "Disabled") {
                // The Disabled image keeps whatever enabled state it already had.
                if (image.enabled)
                {
                    image.enabled = true;
                }
            else
                {
                    image.enabled = false;
                }
    		} else if (image.gameObject.name == "Highlighted") {
    			image.enabled = false;
    		}
    	}
    }
    
    // this one clicks the image 
    private void selectImage(Image[] images){
    	// Inverse of deselectImage: Selected shown, Normal and Highlighted hidden, Disabled left
    	// as it is.
    	foreach (Image image in images) {
    		if (image.gameObject.name == "Selected") {
                image.enabled = true;
    		} else if (image.gameObject.name == "Normal") {
    			image.enabled = false;
    		} else if (image.gameObject.name == "Disabled") {

                if (image.enabled)
                {
                    image.enabled = true;
                }
                else
                {
                    image.enabled = false;
                }
            } else if (image.gameObject.name == "Highlighted") 
    		{
    			image.enabled = false;
    		}
    	}
    }
public void OnDrag(PointerEventData eventData)
    {
        draggingThumbnails = true;
        // Dragging an unselected thumbnail first selects it through the click rules so it moves
        // along.
        if(!eventData.pointerDrag.gameObject.GetComponent<ImageSelector>().selected)
        {
            OnClickDown();
        }
        foreach (ImageBlueCat currentlySelectedImage in currentlySelected)
        {
            
            // The pointer delta is in screen pixels; dividing by the canvas scale factor gives
            // canvas units, e.g. 20 px at scale 2 moves 10 units. Only x changes, so thumbnails
            // stay in their row.
            currentlySelectedImage.gameObject.GetComponent<RectTransform>().anchoredPosition +=
                    new Vector2(eventData.delta.x / canvas.scaleFactor, 0);
        }  
        GetHoveredElementAndCompareParentRectTransformWithRectTransformofDraggingObject(gameObject.GetComponent<RectTransform>());
    }


  


    void GetHoveredElementAndCompareParentRectTransformWithRectTransformofDraggingObject(RectTransform objectRectTransform)
    {
        // For each sibling, child 11's rect is tested against the mouse, and the dragged thumbnail
        // is skipped by comparing that rect's parent with objectRectTransform. Each thumbnail
        // needs at least twelve children in this fixed order.
        for (int i = 0; i < transform.parent.childCount; i++)
        {
            RectTransform potentialRect = transform.parent.GetChild(i).GetChild(11).GetComponent<RectTransform>();
            if(RectTransformUtility.RectangleContainsScreenPoint
                (potentialRect, Input.mousePosition) && potentialRect.transform.parent.GetComponent<RectTransform>() != objectRectTransform){
                // Dividing by lossyScale never flips the sign, and only the sign of x is used:
                // left of the rect's pivot shows child 9 and hides child 10, otherwise the
                // reverse.
                Vector2 offset = Input.mousePosition - potentialRect.position;
                offset = new Vector2(offset.x / potentialRect.lossyScale.x, offset.y / potentialRect.lossyScale.y);
                if(offset.x < 0)
                {
                    transform.parent.transform.GetChild(i).transform.GetChild(9).GetComponent<RawImage>().enabled = true;
                    transform.parent.transform.GetChild(i).transform.GetChild(10).GetComponent<RawImage>().enabled = false;

                }
                else
                {
                    transform.parent.transform.GetChild(i).transform.GetChild(9).GetComponent<RawImage>().enabled = false;
                    transform.parent.transform.GetChild(i).transform.GetChild(10).GetComponent<RawImage>().enabled = true;

                }
            }
            else
            {
                // A thumbnail not under the mouse has both indicators hidden.
                transform.parent.transform.GetChild(i).transform.GetChild(9).GetComponent<RawImage>().enabled = false;
                transform.parent.transform.GetChild(i).transform.GetChild(10).GetComponent<RawImage>().enabled = false;
            }
        }
    }
}
