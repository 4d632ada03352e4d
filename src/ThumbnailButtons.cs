/*
 * Drives one thumbnail button in a timeline strip and the shared toolbar buttons around it. Every
 * frame, Update recomputes whether close-all, close-inactive and the activate/deactivate label
 * apply, from the project path, the timeline's child count and whether any child button is
 * non-interactable. Hover handlers swap the child "Highlighted" and "Normal" images unless the
 * "Selected" image is enabled, and show the hovered or the selected image's URL in the gallery
 * name field. ActivateAndDeactivateImage invokes statusButton's click, then sets the label and the
 * imageTimelineActive flag.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ThumbnailButtons : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler{
    public GameObject                   timelineContent;

    public TMP_InputField               displayImageName;

    public Button                       timelinePrefab;

    public Button statusButton;
    public Button closeInactiveImages;

    public static bool closeProjectShouldBeEnabled = true;

    public RawImage rawImage;

    public GameObject importScreen;

    /// <summary>
    /// Shared by all instances so the timeline scan runs once per frame rather than once per
    /// thumbnail; -1 forces a scan on the first call.
    /// </summary>
    public static int       lastFrameLookedForInactiveObjects = -1;
    public static bool      inactiveButtons = false;

    public Button closeAllImages;
    private bool connectorEnabled = true;

    private Animator animator;

    private Button button;
    public TextMeshProUGUI activateAndDeactivateButton;

    public SelectionManager selectionManager;

    public void Start () {
	closeInactiveImages.interactable = false;
	// This thumbnail's own Button; its interactable state picks the branch in
	// ActivateAndDeactivateImage and gates hover feedback.
	button = GetComponent<Button> ();
    }

    public void Update () {
	setUIElementsInteractability ();
    }

    public void ActivateAndDeactivateImage () {
	// The branch follows the state before the click: an interactable thumbnail ends with the
	// "Activate image" label and the flag false.
	if (button.interactable == true) {
	    statusButton.onClick.Invoke();
	    activateAndDeactivateButton.text = "Activate image";
	    this.GetComponent<ImageBlueCat> ().imageTimelineActive = false;

	    return;
	}
	statusButton.onClick.Invoke();
	activateAndDeactivateButton.text = "Deactivate image";
	this.GetComponent<ImageBlueCat> ().imageTimelineActive = true;
    }

    public void CloseImage () {
	selectionManager.closeImage (gameObject);
    }

    public void OnPointerEnter (PointerEventData eventData) {
	// Non-interactable thumbnails get no highlight and leave the name field unchanged.
	if (button.interactable == false) return;

	ImageBlueCat imageBC = GetComponent <ImageBlueCat> ();
	if (imageBC) {
	    selectionManager.projectManager.localGallery.displayImageName.text = imageBC.imageURL;
	}

	// Children on inactive GameObjects are left out, but Images that are merely disabled are still
	// returned, which the enabled check below relies on.
	Image[] images = gameObject.GetComponentsInChildren <Image> (false);

	bool isSelected = false;
	// check if selected
	for (int i = 0; i < images.Length; i++) {
	    if (images [i].gameObject.name == "Selected") {
		// Only the first child named "Selected" counts; a disabled one means the thumbnail is
		// treated as unselected.
		if (!images [i].enabled) {
		    break;
		}
		isSelected = true;
		break;
	    }
	}

	for (int i = 0; i < images.Length; i++) {
	    if (images [i].gameObject.name == "Highlighted" && isSelected == false) {
		images [i].enabled = true;
	    } else if (images [i].gameObject.name == "Normal" && isSelected == false) {
		images [i].enabled = false;
	    }
	}
    }

    public void OnPointerExit (PointerEventData eventData) {
	Image[] images = gameObject.GetComponentsInChildren <Image> (false);

	// With nothing selected, the field keeps the URL shown while hovering.
	if (selectionManager.currentSelectedGameObject) {
	    selectionManager.projectManager.localGallery.displayImageName.text = selectionManager.currentSelectedGameObject.GetComponent <ImageBlueCat> ().imageURL;
	}

	bool isSelected = false;
	// check if selected
	for (int i = 0; i < images.Length; i++) {
	    if (images [i].gameObject.name == "Selected") {
		if (!images [i].enabled) {
		    break;
		}
		isSelected = true;
		break;
	    }
	}

	for (int i = 0; i < images.Length; i++) {
	    if (images [i].gameObject.name == "Highlighted" && isSelected == false) {
		images [i].enabled = false;
	    } else if (images [i].gameObject.name == "Normal" && isSelected == false) {
		images [i].enabled = true;
	    }
	}
    }

    private void setUIElementsInteractability () {
	if (string.IsNullOrEmpty (selectionManager.projectManager.projectFileNameAndPath)) {
	    closeProjectShouldBeEnabled = false;
	} else {
	    closeProjectShouldBeEnabled = true;
	}

	if (timelineContent.transform.childCount == 0) {
	    closeAllImages.interactable = false;
	} else {
	    closeAllImages.interactable = true;
	}

	// With ten thumbnails updating in frame 500, only the first scans; the other nine reuse its
	// inactiveButtons result.
	if (lastFrameLookedForInactiveObjects != Time.frameCount) {
	    lastFrameLookedForInactiveObjects = Time.frameCount;

	    inactiveButtons = false;
	    foreach (Transform child in timelineContent.transform) {
		Button childButton = child.gameObject.GetComponent <Button> ();

		// Children without a Button are skipped.
		if (childButton && !childButton.interactable) {
		    inactiveButtons = true;
		    break;
		}
	    }
	}

	if (inactiveButtons == true) {
	    closeInactiveImages.interactable = true;
	} else {
	    closeInactiveImages.interactable = false;
	}

	if (button.interactable == true) {
	    // Writes the label only when it differs, so an unchanged state causes no text assignment
	    // each frame.
	    if (activateAndDeactivateButton.text != "Deactivate image") {
		activateAndDeactivateButton.text = "Deactivate image";
	    }
	} else {
	    if (activateAndDeactivateButton.text != "Activate image") {
		activateAndDeactivateButton.text = "Activate image";
	    }
	}
    }

}
