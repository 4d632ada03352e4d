/*
 * Keeps track of which thumbnail in a timeline container is selected, enabled or closed, and what
 * the main preview shows. Each thumbnail's state is held in child Images found by GameObject name
 * ("Selected", "Normal", "Disabled", "Highlighted", "Light icon"), a RawImage named "Image" and a
 * Button. Selecting a thumbnail turns on its "Selected" overlay and resets the others. Toggling a
 * thumbnail's status or closing it can move the selection to a nearby interactable thumbnail
 * through ImageSelector.OnClickDown. When no such thumbnail is left, the preview is blanked and
 * the import screen is shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;

public class SelectionManager : MonoBehaviour
{
    /// <summary>
    /// Parent whose direct children are the thumbnails; their sibling order is the order used when
    /// looking for the next thumbnail to show.
    /// </summary>
    public GameObject timelineContent;
    [HideInInspector]
    public GameObject currentSelectedGameObject;
    /// <summary>
    /// Cleared, together with rawImage being hidden and set to textureBlack, whenever no viable
    /// thumbnail remains.
    /// </summary>
    public TMP_InputField displayImageName;
    public RawImage rawImage;
    public Texture2D textureBlack;
    public GameObject importScreen;
    public ProjectManager projectManager;

    private void Start()
    {
    }

    private void Update()
    {
        // Runs every frame, so the EventSystem never keeps a timeline thumbnail as its selected
        // object; the visible selection is carried only by the child overlays.
        clearSelectedTimelineObject();
    }

    public void selectClickedObject(GameObject theObjectclicked)
    {
        clearSelectedTimelineObject();
        currentSelectedGameObject = theObjectclicked;

        selectImage(theObjectclicked);
        deselectOtherImages(theObjectclicked);
    }

    private void clearSelectedTimelineObject()
    {
        for (int i = 0; i < timelineContent.transform.childCount; ++i)
        {
            // Compares only direct children of timelineContent, and stops at the first match
            // because the EventSystem holds a single selected object.
            if (timelineContent.transform.GetChild(i).gameObject == EventSystem.current.currentSelectedGameObject)
            {
                EventSystem.current.SetSelectedGameObject(null);
                break;
            }
        }
    }

    private void selectImage(GameObject thumbnail)
    {
        // Includes inactive children. Children with any name not tested below, such as "Light
        // icon", are left untouched.
        Image[] children = thumbnail.GetComponentsInChildren<Image>(true);

        for (int i = 0; i < children.Length; ++i)
        {
            if (children[i].gameObject.name == "Selected")
            {
                children[i].enabled = true;
            }
            else if (children[i].gameObject.name == "Normal")
            {
                children[i].enabled = false;
            }
            else if (children[i].gameObject.name == "Disabled")
            {
                // The "Disabled" overlay keeps whatever enabled state it already had, so a
                // disabled thumbnail still shows as disabled.
                if (children[i].enabled)
                {
                    children[i].enabled = true;
                }
                else
                {
                    children[i].enabled = false;
                }
            }
            else if (children[i].gameObject.name == "Highlighted")
            {
                children[i].enabled = false;
            }
        }
    }

    private void deselectImage(GameObject thumbnail)
    {
        // Searches only active children, unlike selectImage, so overlays on inactive objects are
        // not reset here.
        Image[] children = thumbnail.GetComponentsInChildren<Image>(false);

        for (int i = 0; i < children.Length; ++i)
        {
            if (children[i].gameObject.name == "Selected")
            {
                children[i].enabled = false;
            }
            else if (children[i].gameObject.name == "Normal")
            {
                children[i].enabled = true;
            }
            else if (children[i].gameObject.name == "Disabled")
            {
                if (children[i].enabled)
                {
                    children[i].enabled = true;
                }
                else
                {
                    children[i].enabled = false;
                }
            }
            else if (children[i].gameObject.name == "Highlighted")
            {
                children[i].enabled = false;
            }
        }
    }

    private void deselectOtherImages(GameObject clickedThumbnail)
    {
        for (int i = 0; i < timelineContent.transform.childCount; ++i)
        {
            GameObject element = timelineContent.transform.GetChild(i).gameObject;
            if (element != clickedThumbnail)
            {
                Image[] children = element.GetComponentsInChildren<Image>(true);

                foreach (Image child in children)
                {
                    // deselectImage runs once for each child named "Selected", whether or not that
                    // child is enabled; elements without such a child are skipped.
                    if (child.gameObject.name == "Selected")
                    {
                        deselectImage(element);
                    }
                }
            }
        }
    }

    public bool hasThumbCertainState(GameObject thumbnail, string behMatch)
    {
        // Returns the enabled state of the first active child Image with the given name, or false
        // if there is none. For example, "Disabled" gives true only while that overlay is shown.
        Image[] behaviours = thumbnail.GetComponentsInChildren<Image>(false);
        for (int i = 0; i < behaviours.Length; ++i)
        {
            if (behaviours[i].gameObject.name == behMatch)
            {
                if (behaviours[i].enabled)
                {
                    return true;
                }
                return false;
            }
        }
        return false;
    }

    public bool isThumbInteractable(GameObject thumbnail)
    {
        // GetComponentInChildren checks the thumbnail itself before its children; a thumbnail with
        // no Button counts as not interactable.
        Button button = thumbnail.GetComponentInChildren<Button>();
        if (button != null && button.interactable)
        {
            return true;
        }
        return false;
    }

    // Only scrambled copies in ProjectManager call these; where the readable copies stand they call isThumbInteractable.
    public bool IsThumbButtonInteractable(GameObject thumbnail) => isThumbInteractable(thumbnail);
    public bool HasThumbButton(GameObject thumbnail) => isThumbInteractable(thumbnail);
    public bool MBMFOECOAJJ(GameObject thumbnail) => isThumbInteractable(thumbnail);
    public bool isUUIDFound(GameObject thumbnail) => isThumbInteractable(thumbnail);
    public bool isUUIDFoundInList(GameObject thumbnail) => isThumbInteractable(thumbnail);

    /// <summary>
    /// Returns true for an empty timeline as well.
    /// </summary>
    public bool areCurrenltlyAllThumbsDisabled()
    {
        foreach (Transform child in timelineContent.transform)
        {
            if (isThumbInteractable(child.gameObject))
            {
                return false;
            }
        }
        return true;
    }

    public void ClickedStatusButton(GameObject thumbnail)
    {
        clearSelectedTimelineObject();
        // Read before the toggle, so the last block can tell that this call re-enables a thumbnail
        // after every thumbnail had been disabled.
        bool allThumbsWereDisabled = areCurrenltlyAllThumbsDisabled();

        Image[] children = thumbnail.GetComponentsInChildren<Image>(false);
        // Looked up on the root only. Its interactable flag changes only when an active "Disabled"
        // child is found in the loops below.
        Button buttonComp = thumbnail.GetComponent<Button>(); //made interactable or non-interactable
        // The call is a toggle: if the "Disabled" overlay is currently off, the thumbnail is
        // disabled, otherwise it is enabled.
        bool disableThumb = !hasThumbCertainState(thumbnail, "Disabled");
        // Read before the overlays change, so the check after the loops still knows whether the
        // thumbnail being disabled was the one shown.
        bool thumbWasSelected = hasThumbCertainState(thumbnail, "Selected");
        RawImage[] rawImages = thumbnail.GetComponentsInChildren<RawImage>(false);

        if (disableThumb) // Disable it
        {
            for (int i = 0; i < children.Length; ++i)
            {
                if (children[i].gameObject.name == "Selected")
                {
                    children[i].enabled = false;
                }
                else if (children[i].gameObject.name == "Normal")
                {
                    children[i].enabled = false;
                }
                else if (children[i].gameObject.name == "Disabled")
                {
                    children[i].enabled = true;
                    buttonComp.interactable = false;  //Button component (Interactable) = false
                }
                else if (children[i].gameObject.name == "Light icon")
                {
                    // The light icon turns red when the thumbnail is disabled and green when it is
                    // enabled; the thumbnail picture is tinted gray or white to match.
                    children[i].color = Color.red;
                }
                else if (children[i].gameObject.name == "Highlighted")
                {
                    children[i].enabled = false;
                }
            }
            for (int i = 0; i < rawImages.Length; ++i)
            {
                if (rawImages[i].gameObject.name == "Image")
                {
                    rawImages[i].color = Color.gray;
                }
            }
        }
        else // Enable it
        {
            for (int i = 0; i < children.Length; ++i)
            {
                if (children[i].gameObject.name == "Selected")
                {
                    // "Selected" is cleared in both branches, so a re-enabled thumbnail comes back
                    // unselected.
                    children[i].enabled = false;
                }
                else if (children[i].gameObject.name == "Normal")
                {
                    children[i].enabled = true;
                }
                else if (children[i].gameObject.name == "Disabled")
                {
                    children[i].enabled = false;
                    buttonComp.interactable = true;
                }
                else if (children[i].gameObject.name == "Light icon")
                {
                    children[i].color = Color.green;
                }
                else if (children[i].gameObject.name == "Highlighted")
                {
                    children[i].enabled = false;
                }
            }
            for (int i = 0; i < rawImages.Length; ++i)
            {
                if (rawImages[i].gameObject.name == "Image")
                {
                    rawImages[i].color = Color.white;
                }
            }
        }

        if (disableThumb && thumbWasSelected) // the disabled image was the one shown, show another one
        {
            clickOnNextViableThumbnail(thumbnail);
        }

        // This if part is only there if there was no single valid image visible and the user enabled an image, and we have to
        //      now show that image
        if (allThumbsWereDisabled && !disableThumb)
        {
            rawImage.enabled = true;
            importScreen.SetActive(false);

            // If the root Button exists, the re-enabled thumbnail is clicked so that it fills the
            // empty preview.
            if (buttonComp)
                thumbnail.GetComponent<ImageSelector>().OnClickDown();
        }
    }

    private void clickOnNextViableThumbnail(GameObject thumbnail)
    {
        // Looks forward first, then backward. For example, with five children and own index 2, it
        // checks 3 and 4, then 1 and 0; index 2 is never checked.
        int ownIndex = thumbnail.transform.GetSiblingIndex();
        GameObject interactableImage = null;
        for (int i = ownIndex + 1; i < timelineContent.transform.childCount; ++i)
        {
            GameObject element = timelineContent.transform.GetChild(i).gameObject;
            bool interactable = isThumbInteractable(element);
            Debug.Log("looking for next thumbnail to click. image at " + i + " isInteractable " + interactable);
            if (interactable)
            {
                interactableImage = element;
                break;
            }
        }

        if (!interactableImage)
        {
            // Search from start then:
            for (int i = ownIndex - 1; i >= 0; --i)
            {
                GameObject previewImg = timelineContent.transform.GetChild(i).gameObject;

                if (isThumbInteractable(previewImg))
                {
                    interactableImage = previewImg;
                    break;
                }
            }
        }

        // No interactable thumbnail exists, so the preview is blanked and the import screen is
        // shown instead.
        if (!interactableImage)
        {
            Debug.Log("ExecuteClickOnNextViableThumb. No viable thumb active anymore!");
            displayImageName.text = "";
            rawImage.enabled = false;
            Debug.Log("disabling RawImage for some reason1");
            rawImage.texture = textureBlack;
            importScreen.SetActive(true);
            return;
        }

        // is valid, enable it!
        if (interactableImage)
        {
            interactableImage.GetComponent<ImageSelector>().OnClickDown();
        }
    }

    /// <summary>
    /// Index-based variant used after selected thumbnails are closed. A candidate also needs an
    /// ImageSelector whose selected flag is false, and the index passed in is itself never checked.
    /// </summary>
    private void clickOnNextViableThumbnail(int ItemIndexIn)
    {
        GameObject interactableImage = null;
        for (int i = ItemIndexIn + 1; i < timelineContent.transform.childCount; ++i)
        {
            GameObject element = timelineContent.transform.GetChild(i).gameObject;
            if (isThumbInteractable(element) && element.GetComponent<ImageSelector>() != null && element.GetComponent<ImageSelector>().selected == false)
            {
                interactableImage = element;
                break;
            }
        }

        if (!interactableImage)
        {
            for (int i = ItemIndexIn - 1; i >= 0; --i)
            {
                GameObject previewImg = timelineContent.transform.GetChild(i).gameObject;

                if (isThumbInteractable(previewImg) && previewImg.GetComponent<ImageSelector>() != null && previewImg.GetComponent<ImageSelector>().selected == false)
                {
                    interactableImage = previewImg;
                    break;
                }
            }
        }

        if (!interactableImage)
        {
            Debug.Log("ExecuteClickOnNextViableThumb. No viable thumb active anymore! disabling RawImage");
            displayImageName.text = "";
            rawImage.enabled = false;
            rawImage.texture = textureBlack;
            importScreen.SetActive(true);
            return;
        }

        // is valid, enable it!
        if (interactableImage)
        {
            interactableImage.GetComponent<ImageSelector>().OnClickDown();
        }
    }

    public void closeImage(GameObject thumbnail)
    {
        // The selection moves to a neighbour before this thumbnail is removed, so the preview
        // never keeps showing a closed image.
        if (hasThumbCertainState(thumbnail, "Selected"))
        {
            clickOnNextViableThumbnail(thumbnail);
        }
        ImageSelector.allMySelectables.Remove(thumbnail.GetComponent<ImageBlueCat>());
        ImageSelector.currentlySelected.Remove(thumbnail.GetComponent<ImageBlueCat>());
        // Destroy takes effect at the end of the frame, so the thumbnail is still a child of
        // timelineContent for the rest of this frame.
        Destroy(thumbnail);
        projectManager.SetUnsavedChangesTrue();
    }

    public void CloseAllImages()
    {
        // The preview is hidden after each child, which overrides any thumbnail that closeImage
        // clicked while moving the selection, so the loop ends with a blank preview and the import
        // screen shown.
        foreach (Transform child in timelineContent.transform)
        {
            ImageSelector.allMySelectables.Remove(child.gameObject.GetComponent<ImageBlueCat>());
            ImageSelector.currentlySelected.Remove(child.gameObject.GetComponent<ImageBlueCat>());
            closeImage(child.gameObject);
            rawImage.enabled = false;
            Debug.Log("disabling rawImage for some reason2");
            importScreen.SetActive(true);
            displayImageName.text = "";
        }
    }

    /*
     * UI Buttons (only called from UI Inspector element:
     */
    public void CloseInactiveImages()
    {
        foreach (Transform child in timelineContent.transform)
        {
            // Only thumbnails whose root Button has been made non-interactable, as
            // ClickedStatusButton does when disabling, are closed.
            if (child.gameObject.GetComponent<Button>().interactable == false) //is non-interactable
            {
                closeImage(child.gameObject);
            }
        }
    }

    public void closeSelectedImages()
    {
        // Copies the GameObjects first, so the loop below can remove entries from
        // ImageSelector.currentlySelected while walking the copy.
        List<GameObject> currentlySelected = new List<GameObject>();
        foreach (var element in ImageSelector.currentlySelected)
        {
            currentlySelected.Add(element.gameObject);
        }
        int ItemIndex = 0;
        foreach (var thumbnail in currentlySelected)
        {
            var imageBlueCat = thumbnail.GetComponent<ImageBlueCat>();
            ImageSelector.allMySelectables.Remove(imageBlueCat);
            ImageSelector.currentlySelected.Remove(imageBlueCat);
            Destroy(thumbnail);
            // The sibling index is still valid after Destroy because removal is deferred.
            // ItemIndex ends as the index of the last thumbnail closed, and stays 0 when nothing
            // was selected.
            ItemIndex = thumbnail.transform.GetSiblingIndex();
        }
        projectManager.SetUnsavedChangesTrue();
        // The search for the next thumbnail to show starts around the last closed position and
        // skips candidates still marked as selected.
        clickOnNextViableThumbnail(ItemIndex);
    }
}
