using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Mirrors the timeline into the export controls every physics step; only timeline children whose
/// Button is interactable count as items.
/// </summary>
public class ExportButton : MonoBehaviour {
	// Start is called before the first frame update
	void Start () {
		button = GetComponentInChildren<Button> ();
		if (!button) {
			Debug.Log ("ExportButton.Start: cannot find component button");
		}
		// Controls start hidden and disabled so nothing can be exported before the first count
		// runs.
		numberOfImagesText.gameObject.SetActive (false);
		button.interactable = false;
		exportButtonFileMenu.interactable = false;
		shouldExportBeEnabled = false;
	}

	void FixedUpdate () {
		int numItems = 0;
		foreach (Transform timelineItem in timelineContent.transform) {
			// Every timeline child must carry a Button; one without it throws here on each step.
			if (timelineItem.GetComponent<Button> ().interactable) {
				numItems++;
			}
		}
		if (numItems == 0) {
			PhobiaButtonColorChanger.DisableAllPhobiasButtons ();
			numberOfImagesText.gameObject.SetActive (false);
			imagesText.text = "ITEMS";
			button.interactable = false;
			shouldExportBeEnabled = false;
			exportButtonFileMenu.interactable = false;
		}
		else if (numItems == 1) {
			PhobiaButtonColorChanger.EnableAllPhobiasButtons ();
			numberOfImagesText.gameObject.SetActive (true);
			numberOfImagesText.text = numItems.ToString ();
			imagesText.text = "ITEM";
			// if there is no image that is being loaded to the timeline, enable the buttons again (in case you are using this with quickImport)
			if (LocalGallery.numLoadingImages == 0) {
				button.interactable = true;
				projectManager.ImportFinished ();
				ProjectManager.justOpenedAProject = false;
				MenuHandler.somethingChangeDuringOpeningProject = false;
			}
			// if not then don't enable export ui until all have been imported 
			else {
				button.interactable = false;
				ProjectManager.justOpenedAProject = true;
			}
			// The file-menu export opens as soon as one item exists, even while others still load.
			shouldExportBeEnabled = true;
			exportButtonFileMenu.interactable = true;
		}
		else {
			PhobiaButtonColorChanger.EnableAllPhobiasButtons ();
			numberOfImagesText.gameObject.SetActive (true);
			numberOfImagesText.text = numItems.ToString ();
			imagesText.text = "ITEMS";
			// if there is no image that is being loaded to the timeline, enable the buttons again (in case you are using this with quickImport)
			if (LocalGallery.numLoadingImages == 0) {
				button.interactable = true;
				projectManager.ImportFinished ();
				ProjectManager.justOpenedAProject = false;
				MenuHandler.somethingChangeDuringOpeningProject = false;
				// Zero means no timing is pending; resetting it makes the load time log only once
				// per opened project.
				if (LocalGallery.timeProjectLoadingStarted != 0) {
					Debug.Log ("Performance. Took " + (Time.realtimeSinceStartup - LocalGallery.timeProjectLoadingStarted) +
						" seconds to fully load the project with all images.");
					LocalGallery.timeProjectLoadingStarted = 0;
				}
			}
			// if not then don't enable export ui until all have been imported 
			else {
				button.interactable = false;
				ProjectManager.justOpenedAProject = true;
			}
			shouldExportBeEnabled = true;
			exportButtonFileMenu.interactable = true;
		}
	}
	public static bool shouldExportBeEnabled;
	public ProjectManager projectManager;
	public TextMeshProUGUI numberOfImagesText;
	public GameObject timelineContent;
	public TextMeshProUGUI imagesText;
	Button button;
	public Button exportButtonFileMenu;
}
