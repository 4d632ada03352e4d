/*
 * Reads image metadata from a file path with MetadataExtractor and copies chosen JPEG, GPS, Exif
 * and XMP values onto an ImageBlueCat record. LoadMetadataFromPath walks the directories once. It
 * writes most values onto the record straight away but keeps the raw latitude and longitude
 * strings in locals. After the try block it converts those strings to decimals and then calls
 * handleJpegDateAndTime. Read or parse failures are caught and only reported when the debug flag
 * is on, and the later steps still run on whatever was filled in. The remaining members are
 * aliases that forward unchanged to other members.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using MetadataExtractor;
using UnityEngine;
using TMPro;

public partial class MetadataInspector : MonoBehaviour
{
    public Dictionary<string, string> metadata = new Dictionary<string, string>();

    public FileData fileData;

    public Texture2D image;

    /// <summary>
    /// Progress and errors go to Debug.Log only when isJpegDebugMessageOrNah is true. Most appended
    /// debugUI text also needs that flag, but the start message and the ReadMetadata message are
    /// appended whenever debugUI is given.
    /// </summary>
    public void LoadMetadataFromPath(string filePath, ImageBlueCat newImage, bool isJpegDebugMessageOrNah, TextMeshProUGUI debugUI = null)
    {
        // Latitude and longitude are held here until the loop ends, because the conversion needs
        // both of them plus the two reference tags, which can come in any order.
        string latitude = string.Empty;
        string longitude = string.Empty;

        if (debugUI != null)
            debugUI.text += "LoadMetadataFromPath: STARTING\n";

        if (isJpegDebugMessageOrNah)
            Debug.Log("LoadMetadataFromPath: STARTING");

        try
        {
            var directories = ImageMetadataReader.ReadMetadata(filePath);

            if (debugUI != null)
                debugUI.text += "Finished dictionary ReadMetadata\n";

            if (isJpegDebugMessageOrNah)
                Debug.Log("Finished dictionary ReadMetadata");

            // The null check comes after ReadMetadata, so a missing record still pays for the file
            // read. The message is only shown when debugUI is given and the flag is set. The
            // return leaves the whole method and skips the GPS and date steps.
            if (newImage == null)
            {
                if (debugUI != null && isJpegDebugMessageOrNah)
                {
                    debugUI.text += "LoadMetadataFromPath: leaving as imageBlueCat is null\n";
                    Debug.Log("LoadMetadataFromPath: leaving as imageBlueCat is null");
                }
                return;
            }

            foreach (var directory in directories)
            {
                // Directory and tag names are compared exactly and case-sensitively. A name that
                // matches none of these branches is ignored.
                if (directory.Name.Equals("JPEG"))
                {
                    foreach (var tag in directory.Tags)
                    {
                        if (isJpegDebugMessageOrNah)
                            Debug.Log(directory.Name + " - " + tag.Name + " = tag.Description: " + tag.Description);

                        if (tag.Name.Equals("Image Width"))
                        {
                            int width = -1;
                            // The description is expected to hold a number followed by a space,
                            // e.g. "4032 pixels" gives "4032". If there is no space, IndexOf
                            // returns -1 and Substring throws. The general catch below then takes
                            // it, and every directory after that point is skipped.
                            Parsers.parseInt(tag.Description.Substring(0, tag.Description.IndexOf(" ")), ref width, isJpegDebugMessageOrNah);
                            // Only positive results are stored, so width stays unchanged when
                            // parsing leaves the sentinel -1.
                            if (width > 0)
                            {
                                newImage.jpegWidth = width;
                                // The original width is taken only while it is still 0, so
                                // reloading the same record keeps the first width it saw.
                                if (newImage.jpegOriginalWidth == 0)
                                {
                                    newImage.jpegOriginalWidth = newImage.jpegWidth;
                                }
                            }
                        }
                        else if (tag.Name.Equals("Image Height"))
                        {
                            int height = -1;
                            Parsers.parseInt(tag.Description.Substring(0, tag.Description.IndexOf(" ")), ref height, isJpegDebugMessageOrNah);
                            if (height > 0)
                            {
                                newImage.jpegHeight = height;
                                if (newImage.jpegOriginalHeight == 0)
                                {
                                    newImage.jpegOriginalHeight = newImage.jpegHeight;
                                }
                            }
                        }
                        else if (tag.Name.Equals("Model"))
                        {
                            // Exif IFD0 also sets the camera model, trimmed there. Whichever of
                            // the two directories is visited last decides the value.
                            newImage.jpegCameraModel = tag.Description;
                        }
                    }
                }
                else if (directory.Name.Equals("GPS"))
                {
                    foreach (var tag in directory.Tags)
                    {
                        if (isJpegDebugMessageOrNah)
                        {
                            Debug.Log(directory.Name + " - " + tag.Name + " = tag.Description: " + tag.Description);

                            if (debugUI != null)
                            {
                                debugUI.text += "LoadMetadataFromPath: " + directory.Name + " - " + tag.Name + " = tag.Description: " + tag.Description + "\n";
                            }
                        }

                        if (tag.Name.Equals("GPS Latitude Ref"))
                        {
                            // The reference tags are stored on the record itself and read back
                            // from it when the conversion runs after the loop.
                            newImage.jpegGPSLatitudeRef = tag.Description;
                        }
                        else if (tag.Name.Equals("GPS Longitude Ref"))
                        {
                            newImage.jpegGPSLongitudeRef = tag.Description;
                        }
                        else if (tag.Name.Equals("GPS Latitude"))
                        {
                            latitude = tag.Description;
                        }
                        else if (tag.Name.Equals("GPS Longitude"))
                        {
                            longitude = tag.Description;
                        }
                        else if (tag.Name.Equals("GPS Altitude"))
                        {
                            // Altitude is the only GPS value turned into a number here; date and
                            // time stay as text.
                            newImage.jpegGPSAltitude = ParseLeadingFloat2(tag.Description);
                        }
                        else if (tag.Name.Equals("GPS Date Stamp"))
                        {
                            newImage.jpegGPSDate = tag.Description;
                        }
                        else if (tag.Name.Equals("GPS Time-Stamp"))
                        {
                            newImage.jpegGPSTime = tag.Description;
                        }
                    }
                }
                else if (directory.Name.Equals("Exif IFD0"))
                {
                    foreach (var tag in directory.Tags)
                    {
                        if (isJpegDebugMessageOrNah)
                            Debug.Log(directory.Name + " - " + tag.Name + " = tag.Description: " + tag.Description);

                        if (tag.Name.Equals("Model"))
                        {
                            newImage.jpegCameraModel = tag.Description.Trim();
                        }
                        else if (tag.Name.Equals("Make"))
                        {
                            newImage.jpegCameraMake = tag.Description.Trim();
                        }
                        else if (tag.Name.Equals("Date/Time"))
                        {
                            newImage.jpegDateTime = tag.Description.Trim();
                        }
                    }
                }
                else if (directory.Name.Equals("Exif SubIFD"))
                {
                    foreach (var tag in directory.Tags)
                    {
                        // User Comment tags are skipped entirely, including logging, and this one
                        // comparison ignores case.
                        if (!tag.Name.Equals("User Comment", StringComparison.InvariantCultureIgnoreCase))
                        {
                            if (isJpegDebugMessageOrNah)
                                Debug.Log(directory.Name + " - " + tag.Name + " = tag.Description: " + tag.Description);

                            if (tag.Name.Equals("Lens Model"))
                            {
                                newImage.jpegLensModel = tag.Description;
                            }
                            else if (tag.Name.Equals("Exposure Time"))
                            {
                                // Commas are swapped for dots so a locale-formatted value such as
                                // "1,8" is stored as "1.8".
                                newImage.jpegExposureTime = tag.Description.Replace(",", ".");
                            }
                            else if (tag.Name.Equals("F-Number"))
                            {
                                newImage.jpegFNumber = tag.Description.Replace(",", ".");
                            }
                            else if (tag.Name.Equals("ISO Speed Ratings"))
                            {
                                newImage.jpegISO = tag.Description;
                            }
                            else if (tag.Name.Equals("Focal Length"))
                            {
                                newImage.jpegFocalLength = tag.Description.Replace(",", ".");
                            }
                            else if (tag.Name.Equals("Date/Time Original"))
                            {
                                // The same comma-to-dot swap is applied to the original capture
                                // date and time text.
                                newImage.jpegDateTimeOriginal = tag.Description.Replace(",", ".");
                            }
                        }
                    }
                }
                else if (directory.Name.Equals("XMP"))
                {
                    // XMP tags are only logged. The record just notes that an XMP directory was
                    // present.
                    if (isJpegDebugMessageOrNah)
                        foreach (var tag in directory.Tags)
                        {
                            Debug.Log(directory.Name + " - " + tag.Name + " = tag.Description: " + tag.Description);
                        }
                    newImage.jpegFoundXMP = true;
                    if (isJpegDebugMessageOrNah)
                        Debug.Log("Found XMP!");
                }
            }
        }
        catch (System.IO.IOException ioEx)
        {
            // IO failures are silent unless the flag is set, and the method goes on to the GPS and
            // date steps.
            if (isJpegDebugMessageOrNah)
            {
                Debug.Log("LoadMetadataFromPath. IOException for " + filePath + " " + ioEx.Message);

                if (debugUI != null)
                {
                    debugUI.text += "LoadMetadataFromPath. IOException for " + filePath + " " + ioEx.Message + "\n";
                }
            }
        }
        catch (MetadataExtractor.ImageProcessingException ipEx)
        {
            // Failures raised by MetadataExtractor itself while reading the file land here and are
            // handled like IO failures.
            if (isJpegDebugMessageOrNah)
            {
                Debug.Log("LoadMetadataFromPath. ImageProcessingException for " + filePath + " " + ipEx.Message);

                if (debugUI != null)
                {
                    debugUI.text += "LoadMetadataFromPath. ImageProcessingException for " + filePath + " " + ipEx.Message + "\n";
                }
            }
        }
        catch (System.Exception e)
        {
            // Any other exception, including the Substring failure on a width or height without a
            // space, ends the directory walk here.
            if (isJpegDebugMessageOrNah)
            {
                Debug.Log("LoadMetadataFromPath. Exception for " + filePath + " " + e.Message);

                if (debugUI != null)
                {
                    debugUI.text += "LoadMetadataFromPath. Exception for " + filePath + " " + e.Message + "\n";
                }
            }
        }

        // Both strings are set only inside the loop, which runs after the null check on newImage.
        // So the record is never null when the conversion runs. The reference values passed along
        // are whatever the record already held if no reference tags were found.
        if (!string.IsNullOrEmpty(latitude) && !string.IsNullOrEmpty(longitude))
        {

            if (isJpegDebugMessageOrNah)
                Debug.Log("Now calling convertToGpsDecimal");

            ConvertGpsToDecimal(latitude, newImage.jpegGPSLatitudeRef, longitude, newImage.jpegGPSLongitudeRef, ref newImage.jpegGPSLatitude, ref newImage.jpegGPSLongitude);
        }

        // This guard is needed because an exception thrown by ReadMetadata, before the earlier
        // null check, still reaches this point.
        if (newImage != null)
        {
            handleJpegDateAndTime(newImage);
        }
    }

    /// <summary>
    /// The path that FetchBytesWithUri reports through its out parameter is discarded; only the
    /// bytes are returned.
    /// </summary>
    byte[] ReadImageBytes(string filename)
    {
        string path = String.Empty;

        return FetchBytesWithUri(filename, out path);
    }


    /// <summary>
    /// Behaves the same as ReadImageBytes and also discards the resolved path.
    /// </summary>
    byte[] ReadImageBytesFromPath(string filename)
    {
        string path = String.Empty;
        return FetchBytesWithUri(filename, out path);
    }

    /// <summary>
    /// The enumerator is only returned. It does nothing until a caller runs it, e.g. with
    /// StartCoroutine.
    /// </summary>
    IEnumerator StartLoadingImage(string url)
    {
        return DownloadRoutine(url);
    }

    /// <summary>
    /// Same forwarding as StartLoadingImage, under another name.
    /// </summary>
    IEnumerator StartLoadingImageFromUrl(string url)
    {
        return DownloadRoutine(url);
    }

    // Other names the copies of the reader in the other pieces use for the members they copy.
    IEnumerator LoadMetadataCoroutine(string url) { return DownloadRoutine(url); }
    /// <summary>
    /// Both stream readers forward to ReadMetadataFromStream3 with the stream unchanged.
    /// </summary>
    void ReadMetadataIntoDictionary(Stream inputStream) => ReadMetadataFromStream3(inputStream);
    void ReadMetadataFromStream(Stream inputStream) => ReadMetadataFromStream3(inputStream);
    /// <summary>
    /// Both parse helpers, including the one named for a second segment, use the same leading-float
    /// parse.
    /// </summary>
    private float ParseLeadingFloat(string valueString) => ParseLeadingFloat2(valueString);
    private float ParseSecondSegmentFloat(string valueString) => ParseLeadingFloat2(valueString);
    /// <summary>
    /// Each of these four methods passes every argument straight to ConvertGpsToDecimal. Whatever
    /// their names, all of them fill decimal latitude and longitude through the ref parameters.
    /// </summary>
    private void ComputeTiltVector(string latitude, string latRef, string longitude, string longRef, ref float decimalLat, ref float decimalLong) => ConvertGpsToDecimal(latitude, latRef, longitude, longRef, ref decimalLat, ref decimalLong);
    private void ComputeRatioVector(string latitude, string latRef, string longitude, string longRef, ref float decimalLat, ref float decimalLong) => ConvertGpsToDecimal(latitude, latRef, longitude, longRef, ref decimalLat, ref decimalLong);
    private void ComputeScaleVector(string latitude, string latRef, string longitude, string longRef, ref float decimalLat, ref float decimalLong) => ConvertGpsToDecimal(latitude, latRef, longitude, longRef, ref decimalLat, ref decimalLong);
    private void ComputeOffsetVector(string latitude, string latRef, string longitude, string longRef, ref float decimalLat, ref float decimalLong) => ConvertGpsToDecimal(latitude, latRef, longitude, longRef, ref decimalLat, ref decimalLong);
    /// <summary>
    /// These three static aliases let callers run the date and time step without an instance; each
    /// forwards to handleJpegDateAndTime.
    /// </summary>
    public static void ResolveCaptureTimeFromExif(ImageBlueCat imageBlueCat) => handleJpegDateAndTime(imageBlueCat);
    public static void ResolveCaptureTimeFromSecondary(ImageBlueCat imageBlueCat) => handleJpegDateAndTime(imageBlueCat);
    public static void FillCaptureTimeFromExif(ImageBlueCat imageBlueCat) => handleJpegDateAndTime(imageBlueCat);

}
