/*
 * Handles the results of the save dialogs and the project open/close prompts for the timeline of
 * image thumbnails. Two dialog callbacks drive most of the work: the export callback copies each
 * selectable image, its audio and a per-image .caldeVel data file into a folder named after the
 * chosen file, and can zip and open it. The save callback writes a plain-text project file listing
 * image paths, then saves each image's data beside it. Both unsubscribe themselves from
 * FileBrowser.Instance.OnSaveFileComplete and clear their dialog-open flag first, so a cancelled
 * dialog also resets state. The confirm helpers use unsavedChangesExist to show a save prompt
 * instead of proceeding.
 */
using Crosstales.FB;
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Debug = UnityEngine.Debug;

public partial class ProjectManager : MonoBehaviour
{
    /// <summary>
    /// Forwards straight to OnExportFileSelected, the same as ExportSelectedImagesKeepExisting, so
    /// both entry points export identically.
    /// </summary>
    void ExportSelectedImages(bool bSelected, string path) => OnExportFileSelected(bSelected, path);

    void ExportSelectedImagesKeepExisting(bool bSelected, string path) => OnExportFileSelected(bSelected, path);

    void OnExportFileSelected(bool bSelected, string path)
    {
        FileBrowser.Instance.OnSaveFileComplete -= new FileBrowser.SaveFileComplete(OnExportFileSelected);
        // Cleared before the empty-path check so that cancelling the dialog also marks it closed.
        exportDialogOpen = false;

        string filenameAndPath = path;

        if (string.IsNullOrEmpty(filenameAndPath))
        {
            return;
        }
        Debug.Log("onSaveFileCompleteExportProjectToPC: Now we save to file: " + filenameAndPath);
        string directoryName = System.IO.Path.GetDirectoryName(filenameAndPath);
        string projectName = Path.GetFileNameWithoutExtension(filenameAndPath);
        // The export folder sits next to the chosen file and takes its base name, e.g.
        // "C:\out\Trip.zip" gives "C:\out/Trip", which the next line turns into "C:/out/Trip".
        string exportFolderPath = directoryName + "/" + projectName;
        exportFolderPath = exportFolderPath.Replace(@"\", @"/");
        if (!FileHelper.createFolderIfItDoesNotExist(exportFolderPath))
        {
            Debug.Log("ExportCsv: was not able to create the folder: " + exportFolderPath);
            return;
        }

        // Evaluated once before the loop; when true it forces numbered names for every image, as
        // if renameToggle were on.
        bool hasDuplicates = CheckForDuplicateNames();

        CreateAudioFolderPaths(exportFolderPath);

        int numErrors = 0;
        int copyCounter = 0;
        int copyCounterAudio = 0;
        string errorLog = string.Empty;
        // Counts only thumbnails that are interactable and carry an ImageBlueCat; it is
        // incremented before use, so numbering starts at 1.
        int localIndex = 0;
        for (int i = 0; i < timelineContent.transform.childCount; i++)
        {
            var image = timelineContent.transform.GetChild(i);
            bool interactable = selectionManager.isThumbInteractable(image.gameObject);
            ImageBlueCat blueCat = image.GetComponent<ImageBlueCat>();
            if (interactable && blueCat)
            {
                localIndex++;
                bool fileExists = File.Exists(blueCat.imageURL);
                // A missing source is logged and counted, but the loop carries on: the image copy
                // is skipped while copyCounter and the data file save still happen.
                if (!fileExists)
                {
                    numErrors++;
                    string msgError = "ImageURL file not found: " + blueCat.imageURL;
                    UnityEngine.Debug.Log(msgError);
                    errorLog = errorLog + msgError + "\n";
                }
                string fileNameOnlyWithExtension = Path.GetFileName(blueCat.imageURL);
                string fileNameOnly = Path.GetFileNameWithoutExtension(blueCat.imageURL);
                // A custom imageName replaces the base name but keeps the source extension, e.g.
                // "/a/IMG_01.jpg" with imageName "Beach" becomes "Beach.jpg".
                if (blueCat.imageName != string.Empty)
                {
                    fileNameOnly = blueCat.imageName;
                    fileNameOnlyWithExtension = blueCat.imageName + Path.GetExtension(fileNameOnlyWithExtension);
                }
                string blueCatFilePath = "";

                if (trimOriginalPrefixToggle.isOn)
                {
                    fileNameOnlyWithExtension = TrimLeadingNumbering(fileNameOnlyWithExtension);
                    // If trimming leaves nothing, a numbered label built from localIndex stands in
                    // so the file still gets a name.
                    if (string.IsNullOrEmpty(fileNameOnlyWithExtension))
                    {
                        fileNameOnlyWithExtension = FormatNumberedLabel(fileNameOnlyWithExtension, localIndex, timelineContent.transform.childCount + 1);
                    }

                    fileNameOnly = TrimLeadingNumbering(fileNameOnly);
                    if (string.IsNullOrEmpty(fileNameOnly))
                    {
                        fileNameOnly = FormatNumberedLabel(fileNameOnly, localIndex, timelineContent.transform.childCount + 1);
                    }

                    blueCatFilePath = exportFolderPath + "/" + fileNameOnly + ".caldeVel";
                }
                // Whichever branch runs here sets the final blueCatFilePath, overriding the one
                // set in the trim branch. The non-short-circuit | evaluates both flags, which has
                // no side effect.
                if (renameToggle.isOn | hasDuplicates)
                {
                    fileNameOnlyWithExtension = FormatNumberedLabel(fileNameOnlyWithExtension, localIndex, timelineContent.transform.childCount + 1);

                    blueCatFilePath = exportFolderPath + "/" + FormatNumberedLabel(fileNameOnly, localIndex, timelineContent.transform.childCount + 1) + ".caldeVel";
                }
                else
                {
                    blueCatFilePath = exportFolderPath + "/" + fileNameOnly + ".caldeVel";
                }
                // Set before Save so the written data file carries the current hide-prefix choice.
                blueCat.trimFilenameStart = hidePrefixToggle.isOn;


                if (fileExists)
                {
                    // Overwrites any file of the same name already in the export folder.
                    File.Copy(blueCat.imageURL, exportFolderPath + "/" + fileNameOnlyWithExtension, true);
                }

                copyCounter++;

                // An empty folder field turns off background-audio export for every image.
                if (this.backgroundAudioFolder != string.Empty)
                {
                    if (!string.IsNullOrEmpty(blueCat.audioBackgroundFile)
                        && blueCat.audioBackgroundFile.Equals("empty") == false)
                    {
                        //only copy the audio file in the export folder if it is not a built-in resource and if it hasn't been copied yet
                        if (FileHelper.isResourceFile(blueCat.audioBackgroundFile) == false)
                        {
                            string fileNameOnlyAudio = Path.GetFileName(blueCat.audioBackgroundFile);
                            string audioBackgroundNewFileAndPath = backgroundAudioFolder + "/" + fileNameOnlyAudio;
                            // The destination-exists check means an audio file shared by several
                            // images is copied once, and copyCounterAudio counts only actual
                            // copies.
                            if (File.Exists(blueCat.audioBackgroundFile) && !File.Exists(audioBackgroundNewFileAndPath))
                            {
                                File.Copy(blueCat.audioBackgroundFile, audioBackgroundNewFileAndPath, true);
                                copyCounterAudio++;
                            }
                        }
                    }
                }

                if (this.voiceOverFolder != string.Empty)
                {
                    // Unlike background audio, voice-over files get no resource-file check; only
                    // empty values and "empty" are skipped.
                    if (!string.IsNullOrEmpty(blueCat.audioVoiceOverFile)
                        && blueCat.audioVoiceOverFile.Equals("empty") == false)
                    {

                        string fileNameOnlyAudio = Path.GetFileName(blueCat.audioVoiceOverFile);
                        string audioVoiceOverNewFileAndPath = voiceOverFolder + "/" + fileNameOnlyAudio;
                        if (File.Exists(blueCat.audioVoiceOverFile) && !File.Exists(audioVoiceOverNewFileAndPath))
                        {
                            File.Copy(blueCat.audioVoiceOverFile, audioVoiceOverNewFileAndPath, true);
                            copyCounterAudio++;
                        }

                    }
                }

                blueCat.Save(blueCatFilePath, true);
            }
        }

        string message = string.Empty;

        if (zipToggle.isOn)
        {
            string zipFile = zipManager.CompressDirectory(exportFolderPath, projectName);
            FileInfo info = new FileInfo(zipFile);
            // Integer division truncates to whole megabytes, e.g. 5,767,168 bytes gives 5, and
            // anything under 1 MB reports 0.
            long len = info.Length / 1024 / 1024;

            message = "Created zip file " + zipFile + " with " + len + " MB.";
        }

        Debug.Log("onSaveFileCompleteExportProjectToPC. Exported " + copyCounter + " images, " + copyCounterAudio + " audio files with numErrors: " + numErrors + ". " + message);

        if (openFolderToggle.isOn)
        {
            exportFolderPath = exportFolderPath.Replace(@"\", @"/");
            try
            {
                UnityEngine.Debug.Log("ExportToProjectFolder. Calling Process.Start to: " + exportFolderPath);
                // The path is quoted so folders with spaces stay one argument; a failure to start
                // the process is logged only and does not stop the export.
                Process.Start("open", "\"" + exportFolderPath + "\"");
            }
            catch (Exception exception)
            {
                Debug.Log("onSaveFileCompleteExportProjectToPC. Error starting OpenURL at " + exportFolderPath + ": " + exception.Message);
            }
        }


        // Reached only when the export folder could be created; the earlier returns skip this
        // screen change.
        ActivateSendGalleryScreen();
    }

    void OnSaveProjectFileSelected(bool bSelected, string path)
    {

        FileBrowser.Instance.OnSaveFileComplete -= new FileBrowser.SaveFileComplete(OnSaveProjectFileSelected);
        saveDialogOpen = false;

        projectFileNameAndPath = path;
        // Normalised before the empty check, so the check tests the adjusted path.
        projectFileNameAndPath = NormalizeFileExtension(projectFileNameAndPath);

        if (string.IsNullOrEmpty(projectFileNameAndPath))
        {
            return;
        }

        saveProjectText.text = "Save project             Ctrl+S";

        Debug.Log("onSaveFileCompleteSaveProject: Now we save to file: " + projectFileNameAndPath);
        // The file starts with one header line, then lists one image path per line in timeline
        // order; thumbnails with no ImageBlueCat or an empty URL are left out.
        string msg = "// ixvatixGenerator Project File. Company: " + Application.companyName
            + " Product: " + Application.productName + " Version: " + Application.version + " " + 10 + " 2025-06-06\n";

        foreach (Transform childTransform in timelineContent.transform)
        {
            ImageBlueCat blueCat = childTransform.GetComponent<ImageBlueCat>();
            if (blueCat != null)
            {
                if (!string.IsNullOrEmpty(blueCat.imageURL))
                {
                    msg += blueCat.imageURL + "\n";
                }
                else
                {
                    Debug.Log("Image URL empty");
                }
            }
        }

        try
        {
            string path1 = projectFileNameAndPath;
            try
            {
                // FileMode.Create truncates an existing project file, so the text fully replaces
                // it.
                using (FileStream stream = new FileStream(path1, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                {
                    using (StreamWriter sw = new StreamWriter(stream))
                        sw.Write(msg);
                }
            }
            catch (Exception ex)
            {
                // Returning here on a failed write skips updating the title, the image folder and
                // the per-image saves, so unsavedChangesExist stays set.
                Debug.Log("Save. Exception for " + path1 + " " + ex.Message);
                return;
            }
        }
        catch (Exception ex)
        {
            Debug.Log("onSaveFileCompleteSaveProject. Exception for " + projectFileNameAndPath + " " + ex.Message);
        }

        // The path is stored only after the write above succeeded.
        PlayerPrefs.SetString("lastProjectFilenameAndPath", projectFileNameAndPath);
        openLastProjectButton.interactable = true;


        string fileName = GetProjectBaseName(projectFileNameAndPath);
        titleTextMesh.text = fileName + ".ixvatixGallery";

        //create folder for the images
        try
        {
            string directoryName = System.IO.Path.GetDirectoryName(projectFileNameAndPath);
            // The image folder lies beside the project file under its base name; failure to create
            // it is only logged and the save continues.
            string supposedImageFolderPath = directoryName + "/" + fileName;
            FileHelper.createFolderIfItDoesNotExist(supposedImageFolderPath);
        }
        catch (Exception ex)
        {
            Debug.Log("onSaveFileCompleteSaveProject. Exception for getting dir. name " + projectFileNameAndPath + " " + ex.Message);
        }

        exportToProjectIcon.SetActive(false);
        exportToDropboxIcon.SetActive(false);
        foreach (Transform childTransform in timelineContent.transform)
        {
            ImageBlueCat blueCat = childTransform.GetComponent<ImageBlueCat>();
            if (blueCat != null)
            {
                if (!string.IsNullOrEmpty(blueCat.imageURL))
                {
                    // Each image's data file path is derived from the project path and the image
                    // URL; the false flag differs from the true passed during export.
                    string supposedCopiedImageFolderFileAndPath = GetCaldeVelFilePath(projectFileNameAndPath, blueCat.imageURL);

                    //save the csv file data
                    blueCat.Save(supposedCopiedImageFolderFileAndPath, false);
                }
                else
                {
                    Debug.Log("Image URL empty");
                }
            }
        }

        // Only after every per-image save does the project count as clean and the save-before
        // prompts get hidden.
        unsavedChangesExist = false;
        titleTextMesh.text = GetProjectBaseName(projectFileNameAndPath) + ".ixvatixGallery";

        exportToProjectIcon.SetActive(false);
        exportToDropboxIcon.SetActive(false);
        saveBeforeClosingProjectDialogue.SetActive(false);
        saveBeforeNewProjectDialogue.SetActive(false);
        saveBeforeOpenLastProjectDialogue.SetActive(false);
        saveBeforeOpenOtherProjectDialogue.SetActive(false);
        saveBeforeDragOpenOtherProjectDialogue.SetActive(false);


    }

    public void ExportToDropboxOrSaveProject()
    {
        // With no saved path, the user is asked to save first and the Dropbox export is handed to
        // ExportAfterSave instead of being called directly.
        if (string.IsNullOrEmpty(projectFileNameAndPath))
        {
            UnityEngine.Debug.Log("Save then export was called, because project wasn't saved");
            SaveProject();
            ExportAfterSave(ExportToDropbox);
        }
        else
            ExportToDropbox();
    }

    public void OpenProjectOrConfirm()
    {

        // Pending changes show the save prompt and stop here; the prompt, not this method, decides
        // whether opening goes ahead.
        if (unsavedChangesExist)
        {
            saveBeforeOpenOtherProjectDialogue.SetActive(true);
            return;
        }
        OpenProject();
    }

    /// <summary>
    /// Returns false and shows the closing prompt while changes are unsaved, so callers must not
    /// close when it returns false.
    /// </summary>
    public bool CanDiscardChanges()
    {
        if (unsavedChangesExist)
        {
            ShowSaveBeforeClosingDialogue();
            return false;
        }
        return true;
    }

    public void ShowImportWarningIfNeeded2()
    {
        // The flag is reset after the warning is shown, so each import error shows the warning
        // once.
        if (errorWhileImportingFiles)
        {
            localGallery.importWarningScreen.SetActive(true);
        }
        else
        {
            return;
        }
        errorWhileImportingFiles = false;
    }

    public void OpenProject()
    {

        string filePath = FileBrowser.Instance.OpenSingleFile("Open file", "", "", new string[] { ProjectFileExtension });

        // A cancelled dialog returns before CloseProject, so the current project stays loaded.
        if (string.IsNullOrEmpty(filePath)) return;
        if (!string.IsNullOrEmpty(filePath))
        {
            CloseProject();
        }
        OpenProject(filePath);


        // The import screens show only when the loaded project put no thumbnails on the timeline.
        smallImportScreen.SetActive(timelineContent.transform.childCount != 0 ? false : true);
        welcomeImportScreen.SetActive(timelineContent.transform.childCount != 0 ? false : true);


        UnityEngine.Debug.Log("Starting Coroutine ClickFirstThumbOnceLoaded");
        StartCoroutine(localGallery.clickFirstThumbOnceLoaded(0));

        unsavedChangesExist = false;
        // Opening counts as a clean state, so the title is set without any unsaved marker and the
        // export icons are hidden.
        titleTextMesh.text = GetProjectBaseName(projectFileNameAndPath) + ".ixvatixGallery";

        exportToProjectIcon.SetActive(false);
        exportToDropboxIcon.SetActive(false);

    }

    void ClearTimelineThumbnails2()
    {
        // Unity's Destroy takes effect at the end of the frame, so the children stay in the
        // transform while this loop walks it.
        foreach (Transform childTransform in this.timelineContent.transform)
        {
            Destroy(childTransform.gameObject);
        }
    }

}
