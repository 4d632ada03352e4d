/*
 * Opens a native file browser for media files and switches a set of UI panels between import,
 * display, browse and welcome layouts. OpenFiles attaches a completion handler and starts an
 * asynchronous multi-file dialog. The handler writes the chosen paths into the result text, passes
 * them to the local gallery to build timeline thumbnails, marks the project as changed and shows
 * the display screen. Each Show, Prepare or Hide method sets importScreen and secondScreen, and
 * touches the RawImage, browse and welcome panels only when browseImageSection is assigned.
 */
#region

using System;
using Crosstales.Common.Util;
using Crosstales.FB;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

#endregion
public class FileDialogAsync : MonoBehaviour
{
    public TextMeshProUGUI result;

    public LocalGallery localGallery;

    public GameObject importScreen; // Reference to the import screen (import thumbs etc.)

    public GameObject secondScreen; // Reference to second screen (file was opened or something). This one shows also the <b>      <i>mag icon browseImageButton </i></b> that changes the screen to import

    public GameObject
        browseImageSection; // Reference to the browse image section. If inactive we will view the watchMovieButton and make the second screen smaller

    public GameObject welcomeImportScreen;

    public GameObject timelineContent;


    public ProjectManager projectManager;

    /// <summary>
    /// Used only by OpenFile, so the single-file dialog offers only jpg and png, unlike the filters
    /// used by OpenFiles.
    /// </summary>
    private string[] fileTypes = { "jpg", "png" };

    /// <summary>
    /// Set while an asynchronous dialog is pending, so repeated OpenFiles calls are ignored until
    /// the completion handler clears it.
    /// </summary>
    private bool fileWasSelected;

    /// <summary>
    /// Each filter pairs a label with its extensions. The first entry combines all five extensions,
    /// and the others narrow to one format each.
    /// </summary>
    private ExtensionFilter[] fileFilters =
    {
        new("All media (*.jpg, *.jpeg, *.png, *.mp4, *.mkv)", "png", "jpg", "jpeg", "mp4", "mkv"),
        new("jpeg (*.jpg, *.jpeg)", "jpg", "jpeg"),
        new("png (*.png)", "png"),
        new("mp4 (*.mp4)", "mp4"),
        new("mkv (*.mkv)", "mkv")
    };

    /// <summary>
    /// Static, so it is shared by every instance. A caller sets it just before a pick, and the
    /// completion handler reads it once and resets it.
    /// </summary>
    public static bool insertMediaAfterSelection = false;


    /// <summary>
    /// Nothing is subscribed here, so this class does not handle the outcome of this dialog.
    /// </summary>
    public void OpenFile()
    {
        // Open file with filter
        FileBrowser.Instance.OpenSingleFile("Open file", "", "", fileTypes);
    }

    public void OpenFiles()
    {
        if (fileWasSelected) return;
        // Open files with filter and complete callback
        fileWasSelected = true;
        // The handler is attached before the dialog starts, so it is already in place when the
        // asynchronous completion event is raised.
        FileBrowser.Instance.OnOpenFilesComplete += OnOpenFilesCompleteOpenSingleProject;
        FileBrowser.Instance.OpenFilesAsync("Open files", "", "", true, fileFilters);
    }

    /// <summary>
    /// These entry points all open the same dialog with the same handler, so the selected files are
    /// handled identically whichever one is called.
    /// </summary>
    public void BeginSwapPick() => OpenFiles();
    public void BeginAudioPick() => OpenFiles();
    public void BeginLogUploadPick() => OpenFiles();
    public void BeginLongitudePick() => OpenFiles();
    public void BeginThumbnailPick() => OpenFiles();

    public void ShowImportAndDisplay()
    {
        importScreen.SetActive(true);
        secondScreen.SetActive(true);

        // Unity's implicit bool conversion treats an unassigned or destroyed object as false, so
        // in that case only the import and second screens change.
        if (browseImageSection)
        {
            // With includeInactive false, only active objects are searched; secondScreen was
            // activated just above.
            var rawImage = secondScreen.GetComponentInChildren<RawImage>(false);
            if (rawImage != null) rawImage.enabled = true;

            browseImageSection.SetActive(false);
            welcomeImportScreen.SetActive(false);
        }
    }
    public void ShowImportScreenFromTrim()
    {
        importScreen.SetActive(true);
        secondScreen.SetActive(false);

        if (browseImageSection)
        {
            var rawImage = secondScreen.GetComponentInChildren<RawImage>(false);
            if (rawImage != null) rawImage.enabled = true;

            browseImageSection.SetActive(true);
            welcomeImportScreen.SetActive(false);
        }
    }
    public void PrepareDisplayScreen()
    {
        importScreen.SetActive(false);
        secondScreen.SetActive(true);

        if (browseImageSection)
        {
            var rawImage = secondScreen.GetComponentInChildren<RawImage>(true);
            if (rawImage != null) rawImage.enabled = true;

            browseImageSection.SetActive(false);
            welcomeImportScreen.SetActive(false);
        }
    }

    public void ShowBrowseSection()
    {
        importScreen.SetActive(false);
        secondScreen.SetActive(false);

        if (browseImageSection)
        {
            // secondScreen has just been deactivated, so includeInactive true is needed for the
            // search to still find the RawImage.
            var rawImage = secondScreen.GetComponentInChildren<RawImage>(true);
            if (rawImage != null) rawImage.enabled = true;

            browseImageSection.SetActive(true);
            welcomeImportScreen.SetActive(false);
        }
    }
    

    public void ShowWelcomeScreen()
    {
        importScreen.SetActive(false);
        secondScreen.SetActive(false);

        if (browseImageSection)
        {
            var rawImage = secondScreen.GetComponentInChildren<RawImage>(true);
            if (rawImage != null) rawImage.enabled = true;

            browseImageSection.SetActive(false);
            welcomeImportScreen.SetActive(true);
        }
    }

    public void ShowDisplayWithBrowse()
    {
        importScreen.SetActive(false);
        secondScreen.SetActive(true);

        if (browseImageSection)
        {
            var rawImage = secondScreen.GetComponentInChildren<RawImage>(false);
            // The image is hidden here, while the browse and welcome panels are both shown on top
            // of the active display screen.
            if (rawImage != null) rawImage.enabled = false;

            browseImageSection.SetActive(true);
            welcomeImportScreen.SetActive(true);
        }
    }

    public void ShowWelcomeDisplay()
    {
        importScreen.SetActive(false);
        secondScreen.SetActive(true);

        if (browseImageSection)
        {
            var rawImage = secondScreen.GetComponentInChildren<RawImage>(true);
            if (rawImage != null) rawImage.enabled = true;

            browseImageSection.SetActive(false);
            welcomeImportScreen.SetActive(true);
        }
    }

    public void ShowWelcomeOnly()
    {
        importScreen.SetActive(false);
        secondScreen.SetActive(false);

        if (browseImageSection)
        {
            // secondScreen is inactive and inactive objects are excluded, so this search can come
            // back empty; the null check covers that case.
            var rawImage = secondScreen.GetComponentInChildren<RawImage>(false);
            if (rawImage != null) rawImage.enabled = false;

            browseImageSection.SetActive(false);
            welcomeImportScreen.SetActive(true);
        }
    }

    public void ShowImportScreen()
    {
        importScreen.SetActive(true);
        secondScreen.SetActive(false);

        if (browseImageSection)
        {
            var rawImage = secondScreen.GetComponentInChildren<RawImage>(false);
            if (rawImage != null) rawImage.enabled = true;

            browseImageSection.SetActive(true);
            welcomeImportScreen.SetActive(false);
        }
    }

    public void ShowImportScreenLibrary()
    {
        importScreen.SetActive(true);
        secondScreen.SetActive(false);
        
        if (browseImageSection)
        {
            RawImage rawImage = secondScreen.GetComponentInChildren<RawImage>(false);
            if (rawImage != null) rawImage.enabled = true;

            browseImageSection.SetActive(true);
            welcomeImportScreen.SetActive(false);
        }
    }

    public void HideAllScreens()
    {
        importScreen.SetActive(false);
        secondScreen.SetActive(false);

        if (browseImageSection)
        {
            var rawImage = secondScreen.GetComponentInChildren<RawImage>(true);
            if (rawImage != null) rawImage.enabled = true;

            browseImageSection.SetActive(false);
            welcomeImportScreen.SetActive(false);
        }
    }

    private void Start()
    {
        result.text = "No file selected!";
        // A project opened through openedWithOpenWith skips the welcome flow and goes straight to
        // the display layout.
        if (projectManager.openedWithOpenWith)
            PrepareDisplayScreen();
    }

    private void OnEnable()
    {
    }

    // Called when the user is done selecting the files. The file will also be set in the filenameText
    private void OnOpenFilesCompleteOpenSingleProject(bool selected, string filenameText, string[] selectedFiles)
    {
        // The flag is copied and reset first, so it applies only to this completion, even when a
        // later check returns early.
        var insertAfterSelection = insertMediaAfterSelection;
        insertMediaAfterSelection = false;
        // A filename ending in .mp3 or .wav (any case) ends the handler here. This happens before
        // the pending flag is cleared and the handler detached, so both stay as OpenFiles set
        // them.
        if (!string.IsNullOrEmpty(filenameText))
            if (filenameText.EndsWith(".mp3", StringComparison.InvariantCultureIgnoreCase) ||
                filenameText.EndsWith(".wav", StringComparison.InvariantCultureIgnoreCase))
                return;

        fileWasSelected = false;
        // Detaching here means the next OpenFiles call subscribes exactly once, so the handler
        // runs once per dialog.
        FileBrowser.Instance.OnOpenFilesComplete -= OnOpenFilesCompleteOpenSingleProject;
        // A null array leaves the result text and the screens unchanged.
        if (selectedFiles == null)
            return;

        if (selectedFiles.Length != 0)
        {
            result.text = "";
            // Each path gets its own line: for a.png and b.mp4 the text becomes "a.png\nb.mp4\n".
            for (var i = 0; i < selectedFiles.Length; i++)
            {
                result.text += selectedFiles[i] + "\n";
            }

            // The saved insertion flag tells the gallery how to place the new thumbnails, and the
            // project is then marked as having unsaved changes.
            localGallery.CreateTimelineThumbnails(selectedFiles, insertAfterSelection);
            projectManager.SetUnsavedChangesTrue();
        }
        else
        {
            // With the selected flag set the dialog's own filename text is shown; otherwise an
            // empty selection shows the red message. The display screen is not prepared.
            result.text = selected
                ? filenameText
                : "<color=red>No file selected!</color>";
            FileBrowser.Instance.OnOpenFilesComplete -= OnOpenFilesCompleteOpenSingleProject;
            return;
        }

        // This is reached only after a non-empty selection has been passed to the gallery.
        PrepareDisplayScreen();
    }

    private void OnDisable()
    {
        // Detaching on disable stops the browser from calling back into a disabled component.
        if (FileBrowser.Instance != null) //Became null when saving project from within app
            FileBrowser.Instance.OnOpenFilesComplete -= OnOpenFilesCompleteOpenSingleProject;
    }
}
