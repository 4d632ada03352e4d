/*
 * Mirrors Unity log messages onto a TextMeshPro label, keeping a rolling window of recent lines
 * plus a full text history. LogSwitcher flattens each message, splits it into chunks, trims the
 * queue and rebuilds the display string, then raises a flag that FixedUpdate uses to copy that
 * string onto the label.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using TMPro;

public class DebugLogToScreen : MonoBehaviour
{
    string myLog;
    System.Collections.Queue myLogQueue = new System.Collections.Queue(); 
    public StringBuilder fullLog = new StringBuilder(8192);
    TextMeshProUGUI debugText;
    int timeInFrames;
    bool showDebugIsOn;
    const int maxCharactersPerLine = 290;

    /// <summary>
    /// Paired with OnEnable so a disabled component stops receiving log callbacks.
    /// </summary>
    void OnDisable()
    {
        Application.logMessageReceived -= LogSwitcher;
    }

    void Start()
    {
        debugText = GetComponent<TextMeshProUGUI>();
    }

    void OnEnable()
    {
        Application.logMessageReceived += LogSwitcher;
    }

    void LogSwitcher(string logString, string stackTrace, LogType type)
    {
        myLog = logString;
        myLog = myLog.Replace("\n", " ");
        myLog = myLog.Replace("\r", " ");
        string message =  "\n [" + type + "] : " + myLog;
        // A 600-character message yields chunks of 290 and 290 (each given a trailing newline) and
        // then 20.
        for (int i = 0; i < message.Length; i += maxCharactersPerLine)
        {
            if (message.Length - i >= maxCharactersPerLine)
            {
                string chunk = message.Substring(i, maxCharactersPerLine) + "\n";
                myLogQueue.Enqueue(chunk);
                fullLog.Append(chunk); // Store the message in the fullLog
                
            }
            else
            {
                string chunk = message.Substring(i, message.Length - i);
                myLogQueue.Enqueue(chunk);
                fullLog.Append(chunk); // Store the message in the fullLog
            }
        }

        // Trimming runs before an exception's stack trace is enqueued, so the queue can briefly
        // hold 29 entries.
        while (myLogQueue.Count > 28)
        {
            myLogQueue.Dequeue();
        }

        if (type == LogType.Exception)
        {
            message = "\n" + stackTrace;
            myLogQueue.Enqueue(message);
            fullLog.Append(message); // Store the message in the fullLog
        }

        myLog = string.Empty;
        foreach (string mylog in myLogQueue)
        {
            myLog += mylog;
        }
        
        // The flag is set only if Start found the label.
        if (debugText)
            showDebugIsOn = true;
    }

    void FixedUpdate()
    {
        if (showDebugIsOn && timeInFrames % 30 == 0)
        {
            debugText.text = myLog;
            showDebugIsOn = false;
        }
    }

}
