/*
 * Imports media files into a timeline of thumbnails and shows the selected one in a full-size
 * viewer. CreateTimelineThumbnails filters the incoming paths, writes a warning text and then
 * builds one thumbnail per accepted path. Each thumbnail starts a loadImage coroutine that fills
 * its RawImage and caches the texture on its ImageBlueCat, which later full-view loads reuse.
 * Clicks go through clickedButton or clickedSingleImage, which set the static currentImageBlueCat.
 * The Set*ToAll methods copy fields from that item to the other thumbnails. Update runs one
 * delayed album parse and resizes the main image when the window size changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class LocalGallery : MonoBehaviour {
    LocalAlbum rootAlbum;
    public ProjectManager projectManager;
    bool timelineLoaded = false;
    public RawImage rawImageFull;
    public GameObject timelineContent;

    public GameObject thumbnailPrefab;

    public GameObject importWarningScreen;
    public TextMeshProUGUI importWarningMessage;

    public MetadataInspector metadataInspector;

    public DataUpdater dataUpdater;

    /// <summary>
    /// Static so other components can read the item shown in the main viewer; clickedSingleImage
    /// sets it and the Set*ToAll methods copy from it.
    /// </summary>
    public static ImageBlueCat currentImageBlueCat = null;

    public RectTransform mainCanvasRectTransform;

    public RectTransform thumbnailCanvasRectTransform;

    public TMP_InputField displayImageName;
    public TextMeshProUGUI debugText;

    public GrayOutButtons grayOutButtons;

    public Texture2D loadingCircle;

    public SelectionManager selectionManager;

    public AudioPlaybackManager audioPlaybackManager;

    public ThumbnailSorter thumbnailSorter;

    public RectTransform backgroundOfRawImage;

    public Slider backgroundVolume;
    public Slider backgroundAudioTimeline;
    public Button isBackgroundAudioLooping;

    bool lateInit1 = false;
    bool lateInit2 = false;
    string rootAssetsFolder = string.Empty;

    public SoundLoader soundLoader;

    int previousScreenWidth;
    int previousScreenHeight;
    /// <summary>
    /// Passed on every frame as the minimum window size in CheckIfWindowResized.
    /// </summary>
    const int facebookOGwidth = 1280;
    const int facebookOGheight = 720;
    /// <summary>
    /// Static count of running loadImage coroutines; every exit path after the increment decrements
    /// it again.
    /// </summary>
    public static int numLoadingImages = 0;		
    /// <summary>
    /// Size limits for loaded textures; loadImage scales down any texture wider or taller than
    /// these.
    /// </summary>
    public const int maxTextureWidth = 2048;
    public const int maxTextureHeight = 1300;

    /// <summary>
    /// Set from Time.realtimeSinceStartup each time a non-empty import starts.
    /// </summary>
    public static float timeProjectLoadingStarted = 0.0f;

    /// <summary>
    /// Matched case-insensitively against the end of a path by isVideo.
    /// </summary>
    public static readonly List<string> supportedVideoExtensions = new List<string> { ".mp4", ".mkv" };

    /// <summary>
    /// Thumbnails are only created at the end, after the warning text and
    /// ProjectManager.errorWhileImportingFiles are set. Each early return still calls
    /// projectManager.ImportFinished.
    /// </summary>
    public void CreateTimelineThumbnails(string[] imagePaths, bool insertMediaAfterSelection = false) {
        // If there are no files to load, show warning screen and exit the method
        if (imagePaths == null || imagePaths.Length == 0) {
            importWarningMessage.text = "No files were found for Import.";

            ProjectManager.errorWhileImportingFiles = true;
            projectManager.ImportFinished();
            return;
        }
        timeProjectLoadingStarted = Time.realtimeSinceStartup;		   
        Debug.Log("CreateTimelineThumbnails. Setting timeProjectLoadingStarted: " + timeProjectLoadingStarted + " insertMediaAfterSelection: " + insertMediaAfterSelection + " files: "+imagePaths.Length);

        List<string> importUrls = new List<string>();		
        int skippedDueToNotExisting = 0;
        int skippedDueToAlreadyLoaded = 0;

        string skippedAsNotExisting = "";
        string skippedAsAlreadyThere = "";
        for (int i = 0; i < imagePaths.Length; i++) {
            bool fileDoesntExist = false;
            bool fileAlreadyLoaded = false;

            // The existence check is bypassed while ProjectManager.justOpenedAProject is true, so
            // every path then goes on to the duplicate check.
            if(! File.Exists(imagePaths[i])
                && ! ProjectManager.justOpenedAProject
                ) {

                Debug.Log("File with path: " + imagePaths[i] + " could not be loaded");
                // The counter is raised before AppendSkippedFile is called, so that call gets this
                // file's 1-based position among the missing files.
                skippedDueToNotExisting++;
                fileDoesntExist = true;
            }
            else{
                for (int an = 0; an < timelineContent.transform.childCount; an++) {
                    ImageBlueCat imageBlueCatI = timelineContent.transform.GetChild(an).GetComponent<ImageBlueCat>();
                    
                    // Stored URLs use forward slashes, so the path's backslashes are turned into
                    // them before comparing. The comparison is ordinal and case-sensitive.
                    if (imageBlueCatI != null && imagePaths[i].Replace("\\", "/").Equals(imageBlueCatI.imageURL)) {
                        Debug.Log("File with path: " + imagePaths[i] + " could not be loaded (already exists)");
                        skippedDueToAlreadyLoaded++;
                        fileAlreadyLoaded = true;
                        break;
                    }
                }
            }
            // Each path ends up in exactly one of three places: the already-imported list, the
            // missing list, or importUrls.
            if(fileAlreadyLoaded){
                AppendSkippedFile(imagePaths[i], skippedDueToAlreadyLoaded, ref skippedAsAlreadyThere);
            }
            else if(fileDoesntExist){
                AppendSkippedFile(imagePaths[i], skippedDueToNotExisting, ref skippedAsNotExisting);
            }
            else {
                importUrls.Add(imagePaths[i]);
            }
        }
        Debug.Log("Skipped existing files during import: " + skippedDueToAlreadyLoaded);

        // If there are no files to load, show warning screen and exit the method
        if (importUrls.Count == 0) {
            // Three cases: only duplicates, only missing files, or both. The mixed case writes a
            // count for each reason and both file lists.
            importWarningMessage.text = "All files were skipped during import.\n\n";
            if (skippedDueToNotExisting == 0) {
                importWarningMessage.text += "Because the files are already imported.\n\n";
                importWarningMessage.text += "Skipped files:\n";
                importWarningMessage.text += skippedAsAlreadyThere;
            } else if(skippedDueToAlreadyLoaded == 0){
                importWarningMessage.text += "Because the files do not exist.\n\n";
                importWarningMessage.text += "Skipped files:\n";
                importWarningMessage.text += skippedAsNotExisting;
            }
            else{

                if(skippedDueToNotExisting == 1) {
                    importWarningMessage.text += "Because 1 file does not exist";
                } else {
                    importWarningMessage.text += string.Format("Because {0} files do not exist", skippedDueToNotExisting);
                }
                if(skippedDueToAlreadyLoaded == 1) {
                    importWarningMessage.text += " and 1 file is already imported.\n\n";
                } else {
                    importWarningMessage.text += string.Format(" and {0} files are already imported.\n\n", skippedDueToAlreadyLoaded);
                }
                importWarningMessage.text += "Skipped files:\n";
                importWarningMessage.text += skippedAsNotExisting + "\n";
                importWarningMessage.text += skippedAsAlreadyThere;
                
            }		
            
            ProjectManager.errorWhileImportingFiles = true;
            projectManager.ImportFinished();
            return;
        }
        
        // If not all files are imported, show warning screen: one or more files do not exist or are already imported.
        importWarningMessage.text = "";
        // Some files survived, so the text describes only the skipped ones, with missing files
        // listed before duplicates. The error flag stays true so the warning is still reported.
        if (skippedDueToNotExisting > 0) {
            bool plural = skippedDueToNotExisting > 1;
            importWarningMessage.text = String.Format("{0} file{1} {2} skipped during Import.\n\n", skippedDueToNotExisting, plural ? "s" : "", plural ? "were" : "was");
            importWarningMessage.text += plural ? "Because the files do not exist." : "Because the file does not exist.";
            importWarningMessage.text += "\n\nSkipped file" + (plural ? "s" : "") + ":\n";
            importWarningMessage.text += skippedAsNotExisting + "\n\n\n";
            ProjectManager.errorWhileImportingFiles = true;
        }
        if (skippedDueToAlreadyLoaded > 0) {
            bool plural = skippedDueToAlreadyLoaded > 1;
            importWarningMessage.text += String.Format("{0} file{1} {2} skipped during Import.\n\n", skippedDueToAlreadyLoaded, plural ? "s" : "", plural ? "were" : "was");
            importWarningMessage.text += plural ? "Because the files are already imported." : "Because the file is already imported.";
            importWarningMessage.text += "\n\nSkipped file" + (plural ? "s" : "") + ":\n";
            importWarningMessage.text += skippedAsAlreadyThere + "\n\n\n";
            ProjectManager.errorWhileImportingFiles = true;
        }
        if(skippedDueToNotExisting == 0 && skippedDueToAlreadyLoaded == 0) {
            importWarningMessage.text = "All files were successfully imported.";
            ProjectManager.errorWhileImportingFiles = false;
        }

        // check if it will create the first thumb to load the image
        int existingThumbCount = timelineContent.transform.childCount;
        bool allThumbsAreDisabled = (selectionManager.areCurrenltlyAllThumbsDisabled())?true:false;

        for (int i = 0; i < importUrls.Count; i++) {
            createTimelineThumbnail(importUrls[i], i, insertMediaAfterSelection);
        }
        
        // An empty timeline auto-selects its new first thumbnail. If every old thumb is disabled,
        // the thumb at the old count is selected instead.
        if(existingThumbCount == 0) {
            StartCoroutine(clickFirstThumbOnceLoaded(0));
        } else if(allThumbsAreDisabled) {
            StartCoroutine(clickFirstThumbOnceLoaded(existingThumbCount));
        }
        // Any new import resets the sort checkmarks, since the added thumbnails are not in sorted
        // order.
        thumbnailSorter.resetSortingCheckmarksAndBools();
    }

    // Only scrambled copies (ProjectManager, FileDragAndDrop) call these; they are CreateTimelineThumbnails.
    public void ImportFilesWithAudioCheck(string[] imagePaths, bool insertMediaAfterSelection) => CreateTimelineThumbnails(imagePaths, insertMediaAfterSelection);
    public void ImportMediaFilesFromPaths(string[] imagePaths, bool insertMediaAfterSelection) => CreateTimelineThumbnails(imagePaths, insertMediaAfterSelection);
    public void ImportBlueCatFiles(string[] imagePaths, bool insertMediaAfterSelection) => CreateTimelineThumbnails(imagePaths, insertMediaAfterSelection);

    // Adds a skipped file to the list shown to the user, shortened after a few entries
    void AppendSkippedFile(string filePath, int skippedCount, ref string skippedList) {
        if (skippedCount <= 5) {
            skippedList = skippedList + filePath + "\n";
            return;
        }
        if (skippedCount == 6) {
            skippedList = skippedList + "...";
        }
    }

    void Start(){
        // Caches the RectTransform of the thumbnail prefab's first child.
        thumbnailCanvasRectTransform = thumbnailPrefab.transform.GetChild(0).GetComponent<RectTransform>();
        debugText.text += System.Text.Encoding.Default.WebName + "\n";
        // The root album is added as a component on this object and given a fixed folder path.
        // Parsing it waits for LateInit1.
        rootAlbum = this.gameObject.AddComponent<LocalAlbum>();
        rootAlbum.thisIsRootAlbum = true;
        previousScreenWidth = Screen.width;
        previousScreenHeight = Screen.height;
        rootAssetsFolder = "/sdcard/Pictures";
        rootAlbum.path = rootAssetsFolder;
    }

    void Update() {
        // Start() is sometimes too early, so we wait a few frames to be sure everything is initialized well
        if(Time.frameCount > 5 && ! lateInit1) {
            lateInit1 = true;
            LateInit1();
        }
        CheckIfWindowResized();
    }

    void LateInit1() {
        Debug.Log("LocalGallery. Calling rootAlbum.Parse() for " + rootAssetsFolder);
        // Parses the root album, then starts loading its BlueCat files as a coroutine.
        rootAlbum.Parse();
        StartCoroutine(rootAlbum.loadBlueCatFiles());
    }

    // This can happen if the app is set to adaptive and the user drags the window to resize it, or rotates the phone to auto rotate it
    public void CheckIfWindowResized() {

        // The minimum size is reapplied on every call, not only after a resize.
        WindowSubclassHelper.SetMinimumTrackSize(facebookOGwidth, facebookOGheight);
        if (Screen.width != previousScreenWidth || Screen.height != previousScreenHeight) {
            previousScreenWidth = Screen.width;
            previousScreenHeight = Screen.height;
            // Only the main viewer is rescaled. Thumbnails keep the scale set when they loaded.
            AdjustMainScreenAspectRatio(rawImageFull);
        }
    }

    #region Button onClick functions
    // When an image is selected
    public void clickedButton(Button button, string pictUrl) {
        // This is true when neither Ctrl nor Shift is held; the branches below
        // depend on that meaning.
        bool noModifierPressed = !(Input.GetKey(KeyCode.LeftControl)
            || Input.GetKey(KeyCode.RightControl)
            || ImageSelector.shiftPressed);

        if (button.interactable) {
            if (ImageSelector.currentlySelected.Count <= 1 && noModifierPressed) {
                clickedSingleImage(button, pictUrl);
            } else if (! noModifierPressed) {
                Debug.Log("in clickedButton, deselecting with ctrl");
                updateRawImageToLastSelected(button, pictUrl);
            }   else {
                    Debug.Log("currentlySelected ImageBlueCats: " + ImageSelector.currentlySelected.Count);
                    addedImageToSelection(button, pictUrl);
            }
        } else {
            Debug.Log("Button was not interactible");
        }        
    }

    /// <summary>
    /// Both audio tracks are stopped before the new selection. The image then loads into
    /// rawImageFull, and a texture cached on the ImageBlueCat is reused there.
    /// </summary>
    public void clickedSingleImage(Button button, string pictUrl) {
        Debug.Log("Clicked single image");
        audioPlaybackManager.VoiceoverAudioStop();
        audioPlaybackManager.BackgroundAudioStop();

        selectionManager.selectClickedObject(button.gameObject);

        //update variables used for UI and enable UI
        Debug.Log("Clicked Button. Name of game object of button " + button.gameObject.name + " fileName: " + pictUrl);
        if (!button.gameObject.GetComponentInChildren<RawImage>()) {
            Debug.Log("Did not find component in rawImageThumb");
            return;
        }
        ImageBlueCat imageBlueCatLocal = button.gameObject.GetComponent<ImageBlueCat>();
        currentImageBlueCat = imageBlueCatLocal;
        if(currentImageBlueCat) {
            displayImageName.text = currentImageBlueCat.imageURL;
            
            // A stored position of exactly (0,0,0) counts as unset, so the GPS values read from
            // the JPEG metadata are passed on instead.
            if(currentImageBlueCat.gpsLatLongAltitude == new Vector3(0,0,0) ) {
                dataUpdater.UseGpsData(currentImageBlueCat.jpegGPSLatitude, currentImageBlueCat.jpegGPSLongitude, currentImageBlueCat.jpegGPSAltitude);                        
            } else {
                dataUpdater.UseGpsData(currentImageBlueCat.gpsLatLongAltitude.x, currentImageBlueCat.gpsLatLongAltitude.y, currentImageBlueCat.gpsLatLongAltitude.z);
            }
            
            grayOutButtons.UpdateImageBlueCatAfterImageSwitch();
            Debug.Log("Set Local Gallery Image Blue cat to "+ currentImageBlueCat.imageURL);
        }
        
        StartCoroutine(loadImage(pictUrl, rawImageFull, imageBlueCatLocal, 0f, false));
    }

    // Only scrambled copies in ProjectManager call these; they are clickedSingleImage.
    public void SelectThumbnailWithAudio(Button button, string pictUrl) => clickedSingleImage(button, pictUrl);
    public void SelectAndShowImage(Button button, string pictUrl) => clickedSingleImage(button, pictUrl);

    // Shows the first selected image in the main viewer if the clicked image is not part of the selection
    public void updateRawImageToLastSelected(Button button, string pictUrl) {
        ImageBlueCat imageBlueCatLocal = button.gameObject.GetComponent<ImageBlueCat>();
        Debug.Log("currentlySelected contains image: " + ImageSelector.currentlySelected.Contains(imageBlueCatLocal) + ", image is selected in ImageSelector: " + button.gameObject.GetComponent<ImageSelector>().selected);
        if (!ImageSelector.currentlySelected.Contains(imageBlueCatLocal)) {
            Debug.Log("currentImageBlueCat is not in the currently selected list: " + imageBlueCatLocal.imageURL);
            string firstSelectedUrl = pictUrl;
            foreach (ImageBlueCat selectedImage in ImageSelector.currentlySelected) {
                firstSelectedUrl = selectedImage.imageURL;
                Debug.Log("Image URL of first selected image: " + selectedImage.imageURL + ", old fileName was: " + pictUrl);
                StartCoroutine(loadImage(firstSelectedUrl, rawImageFull, selectedImage, 0f, false));
                return;
            }
        }
    }

    public void addedImageToSelection(Button button, string pictUrl) {
        Debug.Log("added image to selection");
    }

    public void ClickedStatusButton(Button button, string pictUrl) {
        selectionManager.ClickedStatusButton(button.gameObject);
        Debug.Log("Clicked status Button. Name of game object of button " + button.gameObject.name + " fileName: " + pictUrl);
    }

    /// <summary>
    /// Moves to the next sibling of the current thumbnail and passes its URL with forward slashes
    /// to clickedSingleImage.
    /// </summary>
    public void SelectNextImage() {
        int oldIndex = selectionManager.currentSelectedGameObject.transform.GetSiblingIndex();
        // The last thumbnail has no next sibling.
        if (oldIndex + 1 >= selectionManager.currentSelectedGameObject.transform.parent.childCount) return;
        Button nextThumbButton = selectionManager.currentSelectedGameObject.transform.parent.GetChild(oldIndex + 1).GetComponent<Button>();
        string nextUrl= selectionManager.currentSelectedGameObject.transform.parent.GetChild(oldIndex + 1).GetComponent<ImageBlueCat>().imageURL;
        clickedSingleImage(nextThumbButton, nextUrl.Replace("\\", "/"));
    }
    #endregion

    #region GPS to main map transit Data
    /// <summary>
    /// Every other thumbnail with an ImageBlueCat and an interactable button gets the current
    /// item's GPS values and visibility flag. Thumbnails still loading are skipped, because their
    /// button stays non-interactable until loadImage finishes.
    /// </summary>
    public void SetGPSToAll()

    {   foreach (Transform child in timelineContent.transform)
    {
        Button button = child.GetComponentInChildren<Button>();
        ImageBlueCat imageBlueCatLocal = child.GetComponent<ImageBlueCat>();
        if (imageBlueCatLocal != null &&  imageBlueCatLocal != currentImageBlueCat 
        && button.interactable){
            imageBlueCatLocal.gpsLatLongAltitude = currentImageBlueCat.gpsLatLongAltitude;
            imageBlueCatLocal.gpsLongLatAltitude = currentImageBlueCat.gpsLongLatAltitude;
            imageBlueCatLocal.showGPS = currentImageBlueCat.showGPS;
        }
        
    }}
    public void SetCopyrightToAll()
    {
        foreach (Transform child in timelineContent.transform)
        {
            Button button = child.GetComponentInChildren<Button>();
            ImageBlueCat imageBlueCatLocal = child.GetComponent<ImageBlueCat>();
            if (imageBlueCatLocal != null &&  imageBlueCatLocal != currentImageBlueCat 
            && button.interactable){
                imageBlueCatLocal.copyright = currentImageBlueCat.copyright;
            }
        }
    }
        /// <summary>
        /// Copies the background audio file and its volume scale, then starts a load of that clip
        /// for each receiving item.
        /// </summary>
        public void SetBackgroundAudioToAll()
    {
        foreach (Transform child in timelineContent.transform)
        {
            Button button = child.GetComponentInChildren<Button>();
            ImageBlueCat imageBlueCatLocal = child.GetComponent<ImageBlueCat>();
            if (imageBlueCatLocal != null &&  imageBlueCatLocal != currentImageBlueCat 
            && button.interactable){
                imageBlueCatLocal.audioBackgroundFile = currentImageBlueCat.audioBackgroundFile;
                imageBlueCatLocal.scaleAudioBackgroundVolume = currentImageBlueCat.scaleAudioBackgroundVolume;
            StartCoroutine(soundLoader.loadClip(imageBlueCatLocal.audioBackgroundFile, imageBlueCatLocal, true));
            }
        }
    }
      #endregion

    // Creates a thumbnail for the given url
    void createTimelineThumbnail(string fileName, int index, bool insertMediaAfterSelection) {
        GameObject thumbnail = Instantiate(thumbnailPrefab, timelineContent.transform);

        if(insertMediaAfterSelection){
            Debug.Log("CreateTimelineThumbnail. insertMediaAfterSelection: " + insertMediaAfterSelection + " i: "+index);
            if(selectionManager.currentSelectedGameObject != null){
                int indexOfCurrentlySelectedThumb = selectionManager.currentSelectedGameObject.transform.GetSiblingIndex();
                if(indexOfCurrentlySelectedThumb != selectionManager.currentSelectedGameObject.transform.parent.childCount-1){

                    var targetIndex = (indexOfCurrentlySelectedThumb) + 1 + index;
                    var maxIndex = selectionManager.currentSelectedGameObject.transform.parent.childCount-1;
                    targetIndex = Mathf.Clamp(targetIndex, 0, maxIndex);
                    Debug.Log("CreateTimelineThumbnail. currentSelectedGameObject.SiblingIndex: " + indexOfCurrentlySelectedThumb + " targetIndex: " + targetIndex);
                    thumbnail.transform.SetSiblingIndex(targetIndex);
                }
            }
        }

        Button imageThumbButton = thumbnail.GetComponent<Button>();

        // Give the status button of the thumbnail its on click listener
        Button[] allButtons = thumbnail.GetComponentsInChildren<Button>(true);
        for (int i = 0; i < allButtons.Length; i++) {
            if (allButtons[i].gameObject.name == "Status") {
                allButtons[i].onClick.AddListener(delegate {ClickedStatusButton(imageThumbButton, fileName);});
                break;
            }
        }
         
        ImageBlueCat imageBlueCat = thumbnail.GetComponent<ImageBlueCat>();
        // EXIF metadata is read only for .jpg and .jpeg names, matched case-insensitively.
        if (fileName.EndsWith(".jpeg", System.StringComparison.OrdinalIgnoreCase)
            || fileName.EndsWith(".jpg", System.StringComparison.OrdinalIgnoreCase)
            ) {
                Debug.Log("CreateTimelineThumbnail");
            if (imageBlueCat) { // only read meta data if we can update the imageBlueCat
                metadataInspector.LoadMetadataFromPath(fileName, imageBlueCat, false, debugText);
                debugText.text += "CreateTimelineThumbnail: metadataInspector.LoadMetadataFromPath called for :" + fileName + " Result GPS: " + imageBlueCat.gpsLatLongAltitude + "\n";
            } else {
                Debug.Log("CreateTimelineThumbnail: no imageBlueCat file, so we dont read meta data");
                debugText.text += "CreateTimelineThumbnail: no imageBlueCat file, so we dont read meta data" ;
            }
        }
        // If a companion file derived from the media path exists, its text fills the ImageBlueCat.
        // FileShare.ReadWrite allows reading while another handle writes, and any exception is
        // logged without stopping the thumbnail.
        string blueCatFile = AlbumCommon.createStringToCaldeVelFile(fileName);
        
        if (File.Exists(blueCatFile)) {
            try {
                using (FileStream fs = new FileStream(blueCatFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
                    using (StreamReader sreader = new StreamReader(fs)) {
                        string text = sreader.ReadToEnd();
                        if (!String.IsNullOrEmpty(text)) {
                            imageBlueCat.fillInformationFromBlueCatFile(text, AlbumCommon.extractPath(blueCatFile));
                        }
                    }
                }
            } catch (Exception e) {
                Debug.Log("loadBlueCatFile caldeVel, Exception " + e.Message);
            }
        }
        if (imageBlueCat) {
            // Forward slashes match how CreateTimelineThumbnails compares paths when it looks for
            // duplicates.
            imageBlueCat.imageURL = fileName.Replace("\\", "/");
            if (imageBlueCat.jpegGPSLatitude!=0&&imageBlueCat==currentImageBlueCat)

            {
                dataUpdater.UseGpsData(imageBlueCat.jpegGPSLatitude, imageBlueCat.jpegGPSLongitude, imageBlueCat.jpegGPSAltitude);
            }
        }
        RawImage rawImageThumb = thumbnail.GetComponentInChildren<RawImage>();
        if (rawImageThumb) {
            // The loading circle stays until loadImage swaps in the real texture, and the button
            // remains disabled until then. AdjustThumbnailAspectRatio skips thumbnails still
            // showing this texture.
            rawImageThumb.texture = loadingCircle;
            
            Button thumbnailToSelectButton = rawImageThumb.transform.parent.GetComponent<Button>();
            if (thumbnailToSelectButton) {
                Debug.Log("button.interactable = false!");
                thumbnailToSelectButton.interactable = false;
            }
            // Loads are staggered half a second apart, so the third file (index 2) starts after 1
            // second.
            StartCoroutine(loadImage(fileName, rawImageThumb, imageBlueCat, index*0.5f, true));
        }
    }

    public static bool isVideo(string url) {
        // For example, "clip.MP4" matches, while "clip.mov" does not.
        return supportedVideoExtensions.Any(ext => url.EndsWith(ext, StringComparison.OrdinalIgnoreCase));
    }

    // Only the scrambled copies in RightSideHoverButtons call these; they are isVideo.
    public static bool IsVideoPathA(string url) => isVideo(url);
    public static bool IsVideoPathB(string url) => isVideo(url);
    public static bool IsVideoPathC(string url) => isVideo(url);
    public static bool IsVideoPathD(string url) => isVideo(url);
    public static bool IsVideoPathE(string url) => isVideo(url);

    #region Start up and initializations
    
    // This function is called when the MonoBehaviour will be destroyed
    void OnApplicationQuit() {
        WindowSubclassHelper.EmptySubclassStub();
    }
    #endregion

    // Starts a coroutine to load a full image
    IEnumerator loadImage(string url, RawImage imageToPutTextureIn, ImageBlueCat imageBlueCat = null, float delayLoadingSeconds = 0.0f, bool adjustThumb = false) {
        if (imageToPutTextureIn == null) {
            yield break;
        }
        numLoadingImages++;
        if (delayLoadingSeconds > 0.0f) {
            yield return new WaitForSeconds(delayLoadingSeconds);       
        }

        if (imageToPutTextureIn.IsDestroyed()) {
            numLoadingImages--;
            yield break;
        }
        
        // first check if the texture for our image is already there. If so, no use in loading it from the file system again.
        if (imageBlueCat && imageBlueCat.image) {
            imageToPutTextureIn.texture = imageBlueCat.image;
            if (imageToPutTextureIn.texture != null && imageToPutTextureIn == rawImageFull) {
                AdjustMainScreenAspectRatio(imageToPutTextureIn);
            }
            Debug.Log("loadImage: leaving early as imageBlueCat.image is already there! texture not null " + (imageToPutTextureIn.texture != null) + ", 2nd condition " + (imageToPutTextureIn == rawImageFull));
            numLoadingImages--;
            yield break;
        }
    
        // This 2x2 texture's Mirror wrap mode serves as a marker. The wait loop below runs until
        // the loader callback has replaced myTexture with one that has another wrap mode.
        Texture2D myTexture = new Texture2D(2, 2, TextureFormat.RGB24, false);
        myTexture.wrapMode = TextureWrapMode.Mirror;
	    myTexture.filterMode = FilterMode.Bilinear;
        Debug.Log(Time.frameCount + " loadImage called for " + url + " with imageToPutTextureIn: "+imageToPutTextureIn.gameObject.name);

        // Videos are not decoded. They get the texture loaded from the Resources path instead, and
        // the 2x2 texture is destroyed.
        if (isVideo(url)) {
            if(myTexture!=null)
                Destroy(myTexture);
            string assetPath = "Textures/clapper2";
		    myTexture = Resources.Load<Texture2D> (assetPath);
        } else {
            StartCoroutine(ImageLoader.loadImageIntoTextureSimple((Texture2D i) => {
                myTexture = i;
            }, url, myTexture, imageBlueCat));
            int i = 0;
            int timeout = 1500;
            // Polls once per frame. Reaching the timeout count only writes a log line, and the
            // loop keeps waiting.
            while (myTexture.wrapMode == TextureWrapMode.Mirror) {
                yield return null;
                i++;
                if(i == timeout) { // timeout in frames
                    Debug.Log("loadImage. Download is slow or broken: " + url);
                }
            }
        }

        if ((myTexture.width > maxTextureWidth) ||
            (myTexture.height > maxTextureHeight)) {
                Debug.Log("loadImage. Width or height needs resize. This should only happen if OpenCV loading fails, but WebRequest works: " + myTexture.width + " x " + myTexture.height);
                if (myTexture.isReadable) {
                    // Scales along the longer side. For example, 4000x3000 uses 2048/4000 = 0.512
                    // and becomes 2048x1536, while a portrait 1000x2600 uses 1300/2600 = 0.5 and
                    // becomes 500x1300. Textures that are not readable keep their size.
                    if (myTexture.width > myTexture.height) {
                        float aspectM = (maxTextureWidth / (float)myTexture.width);
                        int newWidthM = maxTextureWidth;
                        int newHeightM = (int)(myTexture.height * aspectM);
                        TextureResizer.ScaleHighQuality(myTexture, newWidthM, newHeightM);
                    } else {
                        float aspectM = (maxTextureHeight / (float)myTexture.height);
                        int newWidthM = (int)(myTexture.width * aspectM);
                        int newHeightM = maxTextureHeight;
                        TextureResizer.ScaleHighQuality(myTexture, newWidthM, newHeightM);
                    }
                }
            }

        if(!imageToPutTextureIn) {
            Debug.Log("loadImage has no valid imageToPutTextureIn for " + url);
        } else {
            imageToPutTextureIn.texture = myTexture; // assigning the texture to thumbnails ...
            imageToPutTextureIn.gameObject.transform.rotation = Quaternion.identity;
            rawImageFull.gameObject.SetActive(true);

            // Re-enables the button that createTimelineThumbnail disabled while the loading circle
            // was shown.
            Button thumbnailToSelectButton = imageToPutTextureIn.gameObject.transform.parent.GetComponent<Button>();
            if (thumbnailToSelectButton) {
                Debug.Log("button.interactable = true !!");
                thumbnailToSelectButton.interactable = true;
            }
            Debug.Log("rawImageFull "+rawImageFull.name + ", imageToPutTextureIn "+imageToPutTextureIn.name);

            if (imageToPutTextureIn.texture != null && imageToPutTextureIn == rawImageFull) {
                Debug.Log("loadImage in imageToPutTextureIn == rawImageFull. Will enable rawImageFull now! " + url);
                AdjustMainScreenAspectRatio(imageToPutTextureIn);
                rawImageFull.color = Color.white;
            }

            if (adjustThumb) {
                AdjustThumbnailAspectRatio(imageToPutTextureIn);
            }

            Debug.Log("making image opaque in loadImage");
            imageToPutTextureIn.color = new Vector4(1, 1, 1, 1);
        }

        if (imageBlueCat) {
            // Caching the texture lets later loads of the same item, such as the full view after a
            // thumbnail click, return early.
            imageBlueCat.image = myTexture;
        }
        numLoadingImages--;
    }

    #region Click Next Viable Thumb and adjust image aspect ratio

    /// <summary>
    /// Waits frame by frame until the thumbnail at index has a RawImage, and stops if the thumbnail
    /// is gone. It then makes the thumb interactable unless it has the "Disabled" state, and
    /// simulates a left click. A Button runs its onClick listeners on that click only when it is
    /// interactable.
    /// </summary>
    public IEnumerator clickFirstThumbOnceLoaded(int index) {
        if(timelineContent.transform.childCount == 0){
            yield break;
        }
        GameObject firstThumb = timelineContent.transform.GetChild(index).gameObject;
        if(!firstThumb){ 
            yield break;
        }
        RawImage rawImageFirstThumb = null;
        while(rawImageFirstThumb == null) {
            if(!firstThumb) {
                yield break;
            }
            rawImageFirstThumb = firstThumb.GetComponentInChildren<RawImage>();
            yield return null;
        }
        Button thumb = firstThumb.GetComponent<Button>();
        if (thumb != null)
        {
            bool isDisabled = selectionManager.hasThumbCertainState(firstThumb, "Disabled");
            if (!thumb.interactable && !isDisabled)
            {
                thumb.interactable = true;
                Debug.Log("clickFirstThumbOnceLoaded. Force interactable true");
            }
            thumb.Select();
            UnityEngine.EventSystems.EventSystem.current.SetSelectedGameObject(thumb.gameObject);
            ExecuteEvents.Execute(thumb.gameObject, new PointerEventData(UnityEngine.EventSystems.EventSystem.current), ExecuteEvents.pointerClickHandler);
        }
        else
        {
            Debug.Log("thumbnailToSelectButton was null");
        }
        
        if(timelineContent.transform.GetChild(index) != null){
            Debug.Log("OnClickDown starting to execute in LocalGallery for opening last project");
            // Also runs the ImageSelector's click-down handling for the same thumbnail.
            timelineContent.transform.GetChild(index).gameObject.GetComponent<ImageSelector>().OnClickDown();
        }
        rawImageFull.color = new Vector4(rawImageFull.color.r,rawImageFull.color.g,rawImageFull.color.b,255f);
        Debug.Log("URL inside Coroutine is "+timelineContent.transform.GetChild(index).gameObject.GetComponent<ImageBlueCat>().imageURL);
    }

    // Only scrambled copies in ProjectManager start these; they are clickFirstThumbOnceLoaded.
    public IEnumerator WaitAndSelectThumbD(int index) { return clickFirstThumbOnceLoaded(index); }
    public IEnumerator WaitAndSelectThumbE(int index) { return clickFirstThumbOnceLoaded(index); }
    public IEnumerator EHDPJONFMIK(int index) { return clickFirstThumbOnceLoaded(index); }
    public IEnumerator JJAPLEEOCCD(int index) { return clickFirstThumbOnceLoaded(index); }

    // Adjust window size after loading the image based on image type
    public void AdjustMainScreenAspectRatio(RawImage imageToPutTextureIn) {
        RectTransform parentRectTransform = backgroundOfRawImage;
        Debug.Log("Adjusting main screen aspect ratio, parentrecttransform: "+parentRectTransform + ", cond 1: "+(parentRectTransform.sizeDelta.x < 0) + ", cond 2: " + (parentRectTransform.sizeDelta.y < 0));
        if (parentRectTransform && parentRectTransform.sizeDelta.x < 0 && parentRectTransform.sizeDelta.y < 0) {
            RectTransform thumbnailRectTransform = imageToPutTextureIn.gameObject.GetComponent<RectTransform>();

            float thumbnailCompensationNotebookX = 0f;
            float thumbnailCompensationNotebookY = 0f;
            if(thumbnailRectTransform) {
                thumbnailCompensationNotebookX = Mathf.Abs(thumbnailRectTransform.sizeDelta.x);
                thumbnailCompensationNotebookY = Mathf.Abs(thumbnailRectTransform.sizeDelta.y);
            }
            float parentWidth = Mathf.Abs(parentRectTransform.sizeDelta.x);
            float parentHeight = Mathf.Abs(parentRectTransform.sizeDelta.y);
            float canvasWidth = mainCanvasRectTransform.sizeDelta.x;
            float canvasHeight = mainCanvasRectTransform.sizeDelta.y;

            float resultingWidth = canvasWidth - parentWidth - thumbnailCompensationNotebookX;
            float resultingHeight = canvasHeight - parentHeight - thumbnailCompensationNotebookY;
            float textureAspectRatio = (float)imageToPutTextureIn.texture.width / imageToPutTextureIn.texture.height;
            float aspectRatio = resultingWidth / resultingHeight;
            Vector3 resultScaling = new Vector3(1, 1, 1);
            // Continuing the example, a 4:3 texture (1.333) is narrower, so x scales to
            // 1.333/1.727 ≈ 0.772. A 2:1 texture is wider, so y becomes 1/(2/1.727) ≈ 0.864.
            if (textureAspectRatio > aspectRatio) {
                resultScaling.y = 1 / (textureAspectRatio / aspectRatio);
            } else {
                resultScaling.x = textureAspectRatio / aspectRatio;
            }
            imageToPutTextureIn.rectTransform.localScale = resultScaling;
        }
    }
    

    /// <summary>
    /// Fits the texture inside the parent rect by shrinking one local-scale axis. Example: a
    /// 200x150 parent (1.333) and a 1920x1080 texture (1.778) give a y scale of 0.75. A texture
    /// with zero height is treated as square.
    /// </summary>
    public void AdjustThumbnailAspectRatio(RawImage imageToPutTextureIn) {
        // Skip thumbnails that still show the loading circle
        if (imageToPutTextureIn.texture == loadingCircle)
        {
            Debug.Log("Texture not assigned");
            return;
        }

        // Find the parent's RectTransform
        RectTransform parentRectTransform = imageToPutTextureIn.gameObject.transform.parent.GetComponentInParent<RectTransform>();
        Debug.Log("This is the thumbnail rect transform game object "+parentRectTransform);
        if (parentRectTransform == null)
        {
            Debug.Log("Thumbnail rect transform not found");
            return;
        }

        // Ensure the assigned texture is not null
        if (imageToPutTextureIn.texture == null)
        {
            Debug.Log("Texture not assigned");
            return;
        }

        RectTransform thumbnailRectTransform = imageToPutTextureIn.gameObject.GetComponent<RectTransform>();

        // Get the parent's width and height
        float parentWidth = parentRectTransform.sizeDelta.x;
        float parentHeight = parentRectTransform.sizeDelta.y;

        // Ensure the parent has valid dimensions
        if (parentWidth <= 0 || parentHeight <= 0)
        {
            Debug.Log("Invalid parent rect transform size");
            return;
        }

        float textureAspectRatio = imageToPutTextureIn.texture.height > 0 ? (float)imageToPutTextureIn.texture.width / imageToPutTextureIn.texture.height : 1f;
        float aspectRatio = parentWidth / parentHeight;
        Vector2 resultScaling = Vector2.one;
        if (textureAspectRatio > aspectRatio)
        {
            resultScaling.y = 1f / (textureAspectRatio / aspectRatio);
        }
        else
        {
            resultScaling.x = textureAspectRatio / aspectRatio;
        }
        thumbnailRectTransform.localScale = new Vector3(resultScaling.x, resultScaling.y, 1);

    }

    #endregion
}
