using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// One album folder on disk. LocalGallery adds it at start for the root folder: Parse lists the
/// media files of the folder and the .caldeVel descriptors beside them, and loadBlueCatFiles then
/// reads those descriptors, one per frame. A missing folder is logged and gives an empty album.
/// </summary>
public class LocalAlbum : MonoBehaviour
{
    public bool thisIsRootAlbum = false;
    public string path = string.Empty;

    private static readonly string[] mediaExtensions = { ".jpg", ".jpeg", ".png", ".mp4", ".mkv" };

    private int mediaFileCount;
    // the descriptor files of the media files that have one
    private readonly List<string> blueCatFiles = new List<string>();

    public void Parse()
    {
        mediaFileCount = 0;
        blueCatFiles.Clear();
        if (string.IsNullOrEmpty(path) || !Directory.Exists(path))
        {
            Debug.Log("LocalAlbum.Parse. Folder not found, album is empty: " + path);
            return;
        }

        List<string> files;
        FileHelper.getListOfFilesCaseInsensitive(path, out files);
        files.Sort(NaturalStringComparer.Instance);
        foreach (string file in files)
        {
            string extension = Path.GetExtension(file);
            if (Array.Exists(mediaExtensions, e => e.Equals(extension, StringComparison.OrdinalIgnoreCase)))
            {
                mediaFileCount++;
                string blueCatFile = AlbumCommon.createStringToCaldeVelFile(file);
                if (File.Exists(blueCatFile))
                {
                    blueCatFiles.Add(blueCatFile);
                }
            }
        }
        Debug.Log("LocalAlbum.Parse. " + path + " (root album: " + thisIsRootAlbum + "): " + mediaFileCount + " media files, " + blueCatFiles.Count + " descriptors");
    }

    public IEnumerator loadBlueCatFiles()
    {
        int loaded = 0;
        foreach (string blueCatFile in blueCatFiles)
        {
            try
            {
                using (FileStream fs = new FileStream(blueCatFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    using (StreamReader sreader = new StreamReader(fs))
                    {
                        sreader.ReadToEnd();
                        loaded++;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.Log("LocalAlbum.loadBlueCatFiles. Exception for " + blueCatFile + ": " + e.Message);
            }
            yield return null;
        }
        Debug.Log("LocalAlbum.loadBlueCatFiles. " + loaded + " of " + blueCatFiles.Count + " descriptors loaded from " + path);
    }
}
