/*
 * Reads image metadata inside a MonoBehaviour. Start creates a placeholder texture and a FileData
 * holder if none are set. Helpers fetch image bytes through FetchBytesWithUri or a download
 * coroutine. ReadMetadataFromStream3 fills the shared metadata dictionary with
 * tag-name-to-description pairs. ParseLeadingFloat2 pulls the leading number out of text such as
 * "120.5 m".
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using ExifLibrary;
using SRF;
using UnityEngine.Serialization;

public partial class MetadataInspector : MonoBehaviour
{

    /// <summary>
    /// Returns 0 for null or empty input. Otherwise it splits on spaces, drops empty pieces and
    /// parses only the first token, so "  12.5 m" yields "12.5". Exceptions are logged, and
    /// valueFloat is returned either way.
    /// </summary>
    private float ParseLeadingFloat2(string valueString)
    {

        if (string.IsNullOrEmpty(valueString))
        {
            return 0.0f;
        }

        char[] charArr = { ' ' };
        var splitOption = StringSplitOptions.RemoveEmptyEntries;

        float valueFloat = 0.0f;

        try
        {

            string[] splitStr = valueString.Split(charArr, splitOption);

            if (splitStr.Length >= 1)
            {
                Parsers.parseFloat(splitStr[0], ref valueFloat, string.Empty);
            }
        }
        catch (System.ArgumentOutOfRangeException e)
        {
            Debug.Log("getFloatFromAltitude. Split string " + valueString + ". ArgumentOutOfRangeException");
        }
        catch (System.ArgumentException e)
        {
            Debug.Log("getFloatFromAltitude. Split string " + valueString + ". ArgumentException");
        }
        catch (Exception e)
        {
            Debug.Log("getFloatFromAltitude. Split string " + valueString + " " + e.Message);
        }

        return valueFloat;
    }


    byte[] LoadImageBytes2(string filePath)
    {

        string localContent = string.Empty;
        // The content string from FetchBytesWithUri is discarded; only the bytes reach the caller.
        return FetchBytesWithUri(filePath, out localContent);

    }

    void Start()
    {


        // Objects are created only when missing, so any already assigned are kept.
        if (image == null)
        {
            image = new Texture2D(2, 2);
        }

        if (fileData == null)
        {
            fileData = new FileData();
        }



    }

    IEnumerator DownloadImagePreload(string url)
    {
        // The enumerator is returned unstarted, so the caller must run it with StartCoroutine.
        return DownloadRoutine(url);
    }


    void ReadMetadataFromStream3(Stream inputStream)
    {
        // Stream input has no file path, so previous results and the stored path are cleared.
        metadata.Clear();
        fileData.filePath = "";

        IEnumerable<MetadataExtractor.Directory> directories = MetadataExtractor.ImageMetadataReader.ReadMetadata(inputStream);
        foreach (var directory in directories)
            foreach (var tag in directory.Tags)
            {
                // When several directories share a tag name, the first one read wins and later
                // duplicates are skipped.
                if (metadata.ContainsKey(tag.Name) == false)
                {
                    try
                    {
                        metadata.Add(tag.Name, tag.Description);
                    }
                    catch (Exception ex)
                    {
                        Debug.LogWarning(ex);
                    }
                }
            }
    }


}
