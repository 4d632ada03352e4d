/*
 * Checks whether the user has pointed the app at a valid adb.exe and whether a Meta Quest appears
 * in adb's device list, and shows both in the UI. Update validates the input field's path on the
 * first frame, then every frame while the dialogue is open, storing the result in static state and
 * PlayerPrefs. SetExportWindowOpen(true) starts a polling coroutine that runs "devices -l" through
 * ProjectManager once a second and updates the status dots, status text and export button.
 * SetExportWindowOpen(false) sets a flag that stops the coroutine after its next pass. The flags
 * are static, so every instance shares them.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Crosstales.FB; 

public class ADBManager : MonoBehaviour {
    /// <summary>
    /// Written only by activateAdb: it holds the input field text after a successful check and is
    /// emptied after a failed one.
    /// </summary>
    public static string pathToAdb = "";

    public GameObject adbDialogue;
    public GameObject adbFound;
    public GameObject adbNotFound;
    public GameObject connectedPointGreen;
    public GameObject connectedPointRed;
    public Button vrExportButton;

    public TMP_InputField pathInputField;

    private const string adbDefaultPathOnWindows = @"C:\Program Files (x86)\Minimal ADB and Fastboot\adb.exe";
    private static bool foundAdb = false;
    private bool isDialogueActive;
    /// <summary>
    /// Starts false so Update validates the path once even if the dialogue is never opened; after
    /// that, validation runs only while the dialogue is active.
    /// </summary>
    private static bool isPathChecked = false;
    private static bool isDeviceConnected = false;
    /// <summary>
    /// Guards against starting a second polling coroutine; the coroutine clears it when it stops.
    /// </summary>
    private static bool isCheckPathActive = false;
    /// <summary>
    /// Set by SetExportWindowOpen(false) and consumed by the coroutine, which resets both flags so
    /// a later open can start polling again.
    /// </summary>
    private static bool isExportWindowClosed = false;

    public TextMeshProUGUI connectedDeviceText;

    private bool isDebugCode = false;


    /// <summary>
    /// Of the four combinations of device connected and adb found, only connected plus found turns
    /// the dot green and enables the export button. The close flag is checked after the UI update,
    /// so closing still allows one final refresh.
    /// </summary>
    IEnumerator MakeItCheckThePathRepeatingly(float seconds) {
        while (true) {
            // First Test: is ADB connected?
            CheckIfDeviceIsConnected();

            if (isDeviceConnected) {
                if (foundAdb) {
                    connectedPointRed.SetActive(false);
                    connectedPointGreen.SetActive(true);
                    vrExportButton.interactable = true;
                    connectedDeviceText.text = "Meta Quest connected";
                }
                else {
                    connectedPointRed.SetActive(true);
                    connectedPointGreen.SetActive(false);
                    vrExportButton.interactable = false;
                    connectedDeviceText.text = "Meta Quest connected, but no adb.exe found (check in \"Tools -> ADB\")";
                }
            } else {
                if (foundAdb) {
                    connectedPointRed.SetActive(true);
                    connectedPointGreen.SetActive(false);
                    vrExportButton.interactable = false;
                    connectedDeviceText.text = "Meta Quest not connected";
                }
                else {
                    connectedPointRed.SetActive(true);
                    connectedPointGreen.SetActive(false);
                    vrExportButton.interactable = false;
                    connectedDeviceText.text = "adb.exe required to connect to Meta Quest (check in \"Tools -> ADB\")";
                }
            }

            if (isExportWindowClosed){
                isExportWindowClosed = false;
                isCheckPathActive = false;
                yield break;
            }

            yield return new WaitForSeconds (seconds);
        }
    }

    void CheckIfDeviceIsConnected() {
        // A null result, for example when adb cannot be run, counts as no device. Otherwise
        // detection is a case-insensitive substring match for "Quest" anywhere in the output.
        string resultOutput = ProjectManager.ExecuteAdbCommand($"devices -l");
        if (resultOutput == null) {
            isDeviceConnected = false;
            return;
        }
        
        if (resultOutput.Contains("Quest", StringComparison.OrdinalIgnoreCase)) {
            if (isDebugCode) {
                Debug.Log($"Device is connected.");
            }
            isDeviceConnected = true;
        } else {
            if (isDebugCode) {
                Debug.Log($"No device connected.");
            }
            isDeviceConnected = false;
        }
    }

    public void CloseADBDialogue() {
        adbDialogue.SetActive(false);
        isDialogueActive = false;
    }

    public void CollapseDialogueRetainFlag() => CloseADBDialogue();

    public void OpenADBDialogue() {
        adbDialogue.SetActive(true);
        isDialogueActive = true;
    }

    /// <summary>
    /// On success it copies the field text and saves it under "adbPath". On failure it clears
    /// pathToAdb, but the saved pref is left unchanged.
    /// </summary>
    private void activateAdb(bool isOptionOn) {
        adbFound.SetActive(isOptionOn);
        adbNotFound.SetActive(!isOptionOn);
        ADBManager.foundAdb = isOptionOn;
        if (isOptionOn) {
            pathToAdb = pathInputField.text;
            PlayerPrefs.SetString("adbPath", pathToAdb);
        }
        else {
            pathToAdb = "";
        }
    }

    public void OpenAdbSearchField() {
        // Puts the chosen file into the field; the next Update validates it if the dialogue is
        // active.
        pathInputField.text = FileBrowser.Instance.OpenSingleFile("Search adb.exe file", adbDefaultPathOnWindows, "adb.exe", "exe");
    }

    public void SetExportWindowOpen(bool value) {
        if (value) {
            if (!isCheckPathActive) { // if isCheckPathActive
                StartCoroutine(MakeItCheckThePathRepeatingly(1f));
                isCheckPathActive = true;
            }
        } else {
            isExportWindowClosed = true;
        }
    }

    void Update() {
        // While the dialogue is open, this check and the trim of the field run every frame.
        if (isDialogueActive || !isPathChecked) {
            isPathChecked = true;
            pathInputField.text = pathInputField.text.Trim();
            try
            {
                // Check if the specified path exists
                if (File.Exists(pathInputField.text))
                {
                    string filename = "";
                    try
                    {
                         filename = Path.GetFileName(pathInputField.text);
                    }
                    catch (Exception e)
                    {
                        if (isDebugCode)
                        {
                            Debug.Log("Error Thrown in ADBManager/ pathInputField.text: " + e.Message);
                        }
                        // Leaves the previous found or not-found state untouched, because
                        // activateAdb is skipped.
                        return;
                    }
                    // An existing file at "C:\tools\ADB.EXE" passes, because the name comparison
                    // ignores case. An existing "adb2.exe" fails and falls through to
                    // activateAdb(false).
                    if (filename.Equals("adb.exe", StringComparison.OrdinalIgnoreCase))
                    {
                        activateAdb(true);
                        return;
                    }
                }
                else
                {
                    if (isDebugCode)
                    {
                        Debug.Log("File pathInputField.text doesn't Exists: " + pathInputField.text);
                    }
                }
            }
            catch (UnauthorizedAccessException)
            {
                // Handle access denied error
                if (isDebugCode)
                {
                    Debug.LogError("Access denied. The application does not have permission to access this file.");
                }
            }
            catch (Exception e)
            {
                // Handle general exceptions
                if (isDebugCode)
                {
                    Debug.LogError("An error occurred: " + e.Message);
                }
            }
            // Reached when the file is missing, the name does not match, or an exception was
            // caught.
            activateAdb(false);
        }
    }
}
