using UnityEngine;
using UnityEngine.UI;

// Class to control the expandable menu state.
public class ExpandableMenu : MonoBehaviour
{

    public GameObject fileMenuPanel; // Assign the File Menu Panel in the Inspector

    /// <summary>
    /// The flag is kept by hand and is not read back from the panel's active state.
    /// </summary>
    public bool isFileMenuOpen = false;

    public void ToggleFileMenu()
    {
        if (isFileMenuOpen)
        {
            isFileMenuOpen = false;
            fileMenuPanel.SetActive(false);
            RemoveGlobalClickListener();
        }
        else
        {
            isFileMenuOpen = true;
            fileMenuPanel.SetActive(true);
            AddGlobalClickListener();
        }
    }

    /// <summary>
    /// This only clears the flag and leaves the panel and any click watcher as they are, so the
    /// next toggle opens the menu.
    /// </summary>
    public void SetIsFileMenuOpenFalse()
    {
        isFileMenuOpen = false; // OnClick event to explicitly set isFileMenuOpen to false (e.g. after loading a new image)
    }

    private void AddGlobalClickListener()
    {
        // Each open adds a new GlobalClickListener to the main camera, and only the first one
        // found is destroyed on close.
        Camera.main.gameObject.AddComponent<GlobalClickListener>().onGlobalClick = CloseFileMenuOnOutsideClick; // Add listener to close the file menu when the user clicks the image
    }

    private void RemoveGlobalClickListener()
    {
        GlobalClickListener listener = Camera.main.GetComponent<GlobalClickListener>();
        if (listener != null)
        {
            Destroy(listener);
        }
    }

    /// <summary>
    /// Clicks are ignored while the panel is missing or inactive.
    /// </summary>
    private void CloseFileMenuOnOutsideClick()
    {
        // Check if the click was outside the file menu
        if (fileMenuPanel != null && fileMenuPanel.activeInHierarchy)
        {
            // Check if the click was inside the file menu
            RectTransform rectTransform = fileMenuPanel.GetComponent<RectTransform>();
            if (!RectTransformUtility.RectangleContainsScreenPoint(rectTransform, Input.mousePosition))
            {
                // Check if the click was inside the FileMenuButton
                Button fileMenuButton = GetComponent<Button>();
                // Returning here leaves the menu open and the watcher in place, so the button's
                // own click reaches ToggleFileMenu and closes the menu once rather than twice.
                if (fileMenuButton != null && RectTransformUtility.RectangleContainsScreenPoint(fileMenuButton.GetComponent<RectTransform>(), Input.mousePosition))
                {
                    return; // Click was inside the FileMenuButton, do not close the menu
                }

                isFileMenuOpen = false;
                fileMenuPanel.SetActive(false);

                RemoveGlobalClickListener(); // Remove listener after closing file menu
            }
        }
    }
}
