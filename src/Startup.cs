/*
 * Sets up the app on its first frame. It leaves fullscreen, fixes the culture to en-US, turns on
 * vsync and turns off automatic physics stepping. It logs build, clock, path and quality details,
 * then starts the drag-and-drop handler, and on frame three logs the garbage collector mode.
 */
using System;
using UnityEngine;

public class Startup : MonoBehaviour
{
    public const int BUNDLE_VERSION_CODE = 10;
    public const string versionDateString = "2025-06-06";
    public FileDragAndDrop fileDragAndDrop;

    // Use this for initialization
    void Start()
    {
        if (Screen.fullScreen) Screen.fullScreen = false;

        System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("en-US");
        System.Globalization.CultureInfo.DefaultThreadCurrentCulture = culture; //For decimal point.
        System.Globalization.CultureInfo.DefaultThreadCurrentUICulture = culture;

        UnityEngine.Debug.Log("Company: " + Application.companyName);
        UnityEngine.Debug.Log("Product: " + Application.productName);
        UnityEngine.Debug.Log("Version: " + Application.version + " " + Startup.BUNDLE_VERSION_CODE + " " + Startup.versionDateString);

        UnityEngine.Debug.Log("Date local: " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        // DateTime.Now has Local kind, so the conversion uses the local time zone's offset.
        UnityEngine.Debug.Log("Date  UTC: " + TimeZoneInfo.ConvertTimeToUtc(DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss"));

        UnityEngine.Debug.Log("Application.dataPath: " + Application.dataPath);
        UnityEngine.Debug.Log("Application.persistentDataPath: " + Application.persistentDataPath);

        QualitySettings.vSyncCount = 1; //1 is vertical sync.
        UnityEngine.Debug.Log("vSyncCount: " + QualitySettings.vSyncCount);

        // Physics only advances when Physics.Simulate is called.
        Physics.autoSimulation = false;
        LogQualityLevel();
        // Throws if the field was not assigned in the Inspector.
        fileDragAndDrop.Start();   //Do not use Start here as that will not be executed. It takes time to activate FileDragAndDrop.
    }

    void Update()
    {
        // Only one frame matches, so this logs once.
        if (Time.frameCount == 3)
        {
            UnityEngine.Debug.Log("Garbage Collector is: " + UnityEngine.Scripting.GarbageCollector.GCMode);
        }
    }

    private void LogQualityLevel()
    {
        int quality = QualitySettings.GetQualityLevel();
        // The quality level is an index into the names array.
        string qualityLevel = QualitySettings.names[quality];
        UnityEngine.Debug.Log("Current Quality Level: " + qualityLevel);
    }
}
