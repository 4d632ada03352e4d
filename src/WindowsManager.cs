/*
 * Keeps the application window at or above a minimum size and lets UI callers minimize, quit or
 * switch between windowed and fullscreen. Start records the current size and fullscreen flag,
 * pushes them back through non-public Screen methods found by reflection, and lists every display
 * in the debug text mesh. Update clamps width and height each frame, logs before and after values,
 * and refreshes the stored windowed size, which ToggleWindowMode uses to restore the window when
 * leaving fullscreen.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class WindowsManager : MonoBehaviour
{
    /// <summary>
    /// Last windowed size; changed only by Update while not fullscreen or just before entering
    /// fullscreen, so leaving fullscreen can restore it.
    /// </summary>
    private int previousWidth;
    private int previousHeight;
    private bool previousFullScreen;
    public TextMeshProUGUI debugTextMesh;

    // Change these values to suit your needs
    // these can be set in the unity editor
    [SerializeField] private int minWidth = 1280;
    [SerializeField] private int minHeight = 720;

    void Start()
    {
        previousWidth = Screen.width;
        previousHeight = Screen.height;
        previousFullScreen = Screen.fullScreen;
        ApplyScreenSettings();
        List<DisplayInfo> layout = new List<DisplayInfo>();
        Screen.GetDisplayLayout(layout);
        debugTextMesh.text = "";
        for (int i = 0; i < layout.Count; i++)
        {
            debugTextMesh.text = debugTextMesh.text + layout[i].name + " " + layout[i].width + " " + layout[i].height + "\n";
        }
    }
    public void MinimizeWindow()
    {
        WindowHelper.MinimizeWindow();
    }
    void ApplyScreenSettings()
    {
        // Access the private method using reflection
        var method = typeof(Screen).GetMethod("SetShowCursorDuringFullScreen", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        // GetMethod returns null when Screen has no non-public static method of that name, so the
        // call is then skipped without error.
        if (method != null)
        {
            // Invoke the private method
            method.Invoke(null, new object[] { false });
        }
        // Invoke throws if the found method's parameters do not match these three arguments.
        var method2 = typeof(Screen).GetMethod("SetResolution", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        if (method2 != null)
        {
            // Invoke the private method
            method2.Invoke(null, new object[] { previousWidth, previousHeight, previousFullScreen });
        }
    }
    public void CloseWindow()
    {
        Application.Quit();
    }
    public void ToggleWindowMode()
    {
        ApplyScreenSettings();
        if (Screen.fullScreen)
        {
            Screen.fullScreen = false;
            Screen.SetResolution(previousWidth, previousHeight, false);
        }
        else
        {
            // Saved before switching because fullscreen takes the monitor's current resolution,
            // not the window size.
            previousWidth = Screen.width;
            previousHeight = Screen.height;
            Screen.fullScreen = true;
            Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, true);
        }
    }
    void Update()
    {
        int width = Screen.width;
        int height = Screen.height;
        Vector2Int pos = Screen.mainWindowPosition;
        List<DisplayInfo> layout = new List<DisplayInfo>();
        Screen.GetDisplayLayout(layout);
        // Example with minimum 1280x720: a 1000x800 window becomes 1280x800, and the height block
        // is skipped.
        if (width < minWidth)
        {
            debugTextMesh.text = "WindowsManager.Update: Screen width before change: " + width + " Min width " + minWidth + " screenPos: " + pos + "\n";
            width = Mathf.Max(width, minWidth);
            Screen.SetResolution(width, height, Screen.fullScreen);
            debugTextMesh.text = debugTextMesh.text + "WindowsManager.Update: Screen Width after change" + width + " screenPos after: " + Screen.mainWindowPosition;
            if (layout.Count > 0)
            {
                // pos was read before the resize, so the window is placed back at that earlier
                // position on the first display in the layout.
                Screen.MoveMainWindowTo(layout[0], pos);
            }
        }
        if (height < minHeight)
        {
            debugTextMesh.text = "WindowsManager.Update: Screen height before change: " + height + " Min height " + minHeight + " screenPos: " + pos + "\n";
            // Uses the already clamped width, so a window too small in both directions keeps its
            // width fix.
            height = Mathf.Max(height, minHeight);
            Screen.SetResolution(width, height, Screen.fullScreen);
            debugTextMesh.text = debugTextMesh.text + "WindowsManager.Update: Screen height before change: " + height + " Min height " + minHeight + " screenPos: " + pos;
            if (layout.Count > 0)
            {
                Screen.MoveMainWindowTo(layout[0], pos);
            }
        }

        // Compares the clamped values, so a forced resize also updates the stored windowed size.
        if (width != previousWidth || height != previousHeight || previousFullScreen != Screen.fullScreen)
        {
            if (!Screen.fullScreen)
            {
                previousWidth = width;
                previousHeight = height;
            }
            previousFullScreen = Screen.fullScreen;
        }
    }
}
