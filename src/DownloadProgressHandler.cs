/*
 * Streams an HTTP download straight into a file on disk and tracks progress for the caller. It can
 * resume by appending to an existing file. Unity calls ReceiveContentLength and ReceiveData as the
 * response arrives, and each chunk is written to the file and added to ReceivedBytes, which the
 * ratio and megabyte getters read. Dispose closes the file.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using System;
using System.IO;

public class DownloadProgressHandler : DownloadHandlerScript
{
    private FileStream fileStream;
    private string filePath;
    public long ReceivedBytes;
    public long ContentLength;
    public byte[] HeaderBytes;

    public void SetContentLength(long length)
    {
        ContentLength = length;
    }

    /// <summary>
    /// The offset is added to the denominator, so ReceivedBytes 2500, ContentLength 4000 and offset
    /// 1000 give 2500 / 5000 = 0.5.
    /// </summary>
    public float GetRatioOffsetFallback0(long offset)
    {
        if (ContentLength > 0)
            return (float)ReceivedBytes / (ContentLength + offset);
        return 0f;
    }

    /// <summary>
    /// Dividing by 1,048,576 gives mebibytes, so 3,145,728 bytes reads as 3.0.
    /// </summary>
    public float GetScaledReceived1048576()
    {
        return ReceivedBytes / 1.048576e+6f;
    }

    public float GetRatioFallback0()
    {
        if (ContentLength > 0)
            return (float)ReceivedBytes / ContentLength;
        return 0f;
    }

    public DownloadProgressHandler(string path, bool append = false)
    { /* --------------------------- ctor --------------------------- */
        this.filePath = path;

        if (append && File.Exists(filePath))
        {
            // RESUME: open existing file for append
            fileStream = new FileStream(filePath,
                                        FileMode.Append,
                                        FileAccess.Write);
            // Starting the counter at the existing length makes progress include bytes already on
            // disk.
            ReceivedBytes = fileStream.Length;          // bytes already on disk
        }
        else
        {
            // FRESH: create/truncate
            fileStream = new FileStream(filePath,
                                        FileMode.Create,
                                        FileAccess.Write);
            ReceivedBytes = 0;
        }
    }

    protected override void CompleteContent()
    {
        Debug.Log("Download complete!");
    }

    protected override void ReceiveContentLength(int length)
    {
        // Overwrites any value set earlier through SetContentLength.
        this.ContentLength = length;
    }

    protected override bool ReceiveData(byte[] data, int dataLength)
    { /* -------------------------- callback ------------------------ */
        if (data == null || data.Length == 0)
        {
            Debug.Log("No data received");
            // Returning false tells Unity to stop the download.
            return false;
        }

        // Grab the first 4 bytes of **every** chunk until we have them once.
        if (HeaderBytes == null && dataLength >= 4)
        {
            HeaderBytes = new byte[4];
            Array.Copy(data, HeaderBytes, 4);
        }

        // Only dataLength bytes are written, since the buffer can be longer than the chunk.
        fileStream.Write(data, 0, dataLength);
        ReceivedBytes += dataLength;               // accumulate progress
        return true;
    }

    public override void Dispose()
    {
        if (fileStream != null)
        {
            fileStream.Close();
            // Nulling the field makes a second Dispose skip the close.
            fileStream = null;
        }

        base.Dispose();
    }
}
