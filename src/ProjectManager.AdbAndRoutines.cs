/*
 * Runs the adb executable as a child process and returns its captured standard output, and holds
 * small coroutines and menu actions for export, quit and reset. The export notification shows an
 * icon for a set time, then hides it. A separate wait loop polls each frame until both the export
 * and save dialogs are closed.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO.Compression;
using UnityEngine;
using System.IO;
using Crosstales.FB;
using TMPro;
using UnityEngine.UI;
using Unity.SharpZipLib.Zip;
using System.Diagnostics;
using UnityEngine.Networking;
using Debug = UnityEngine.Debug;
using File = System.IO.File;

public partial class ProjectManager : MonoBehaviour
{

    /// <summary>
    /// Blocks until adb's output stream ends and returns all of its standard output. Returns null
    /// when no file exists at ADBManager.pathToAdb, or when starting or reading throws. Standard
    /// error is not captured.
    /// </summary>
    public static string ExecuteAdbCommand(string arguments)
    {
        if (File.Exists(ADBManager.pathToAdb))
        {
            try
            {
                ProcessStartInfo processStartInfo = new ProcessStartInfo();
                processStartInfo.FileName = ADBManager.pathToAdb;
                processStartInfo.Arguments = arguments;
                // Redirecting standard output requires UseShellExecute to be false.
                processStartInfo.UseShellExecute = false;
                processStartInfo.RedirectStandardOutput = true;
                processStartInfo.CreateNoWindow = true;

                using (Process process = Process.Start(processStartInfo)){
                    using (StreamReader reader = process.StandardOutput){
                        return reader.ReadToEnd();
                    }
                }
            }
            catch (System.Exception e)
            {
                Debug.Log("Error executing ADB command: " + e.Message);
                return null;
            }
        }
        return null;
    }

    private IEnumerator ExportNotificationRoutine(float seconds)
    {
        exportSummaryIcon.SetActive(true);
        // The count is read once, from the timeline's current child objects, when the notification
        // starts.
        exportSummaryFiles.text = "Export completed: " + timelineContent.transform.childCount + " media files";
        yield return new WaitForSeconds(seconds);
        exportSummaryIcon.SetActive(false);
    }

    private IEnumerator showMessageExportNotification(int seconds)
    {
        // The int seconds is widened to float for the wrapped routine.
        return ExportNotificationRoutine(seconds);
    }

    // Keeps justExportedAProject on while an export's (or its save-first) dialog is open, then clears it one frame later.
    private IEnumerator WaitForExportCompletion()
    {
        while (exportDialogOpen || saveDialogOpen)
        {
            yield return null;
        }
        yield return null;
        justExportedAProject = false;
    }

    private IEnumerator DelayedStart()
    {
        yield return null;
    }

    private IEnumerator DelayedStartRoutine()
    {
        return DelayedStart();
    }

    public void QuitApplication()
    {
        // Unsubscribing first keeps the CanQuitApplication handler out of this quit request.
        Application.wantsToQuit -= CanQuitApplication;
        saveBeforeClosingDialogue.SetActive(true);
        Application.Quit();
    }

    public void ResetProject()
    {
        CloseProject();
        SaveProjectOrPromptPath();
        RefreshMenuBarSaveState(true);
    }
}
