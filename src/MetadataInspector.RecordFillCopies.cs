/*
 * Reads an image file's metadata through MetadataExtractor, copies chosen tag descriptions into
 * the fields of an ImageBlueCat record, and then fills that record's capture date and time. Both
 * Fill methods follow the same path: read all directories, return early when the record is null,
 * and walk the directories, matching each by exact name. Matching tags write width, height,
 * camera, lens, exposure and GPS fields, while latitude and longitude text are gathered across
 * directories and combined only after the loop. The static date helpers split text into parts and
 * write captureTime fields, treating -1 as not yet set.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using MetadataExtractor;

public partial class MetadataInspector : MonoBehaviour
{
    /// <summary>
    /// Fills imageBlueCat from the metadata of the file at filename. Debug lines go to the Unity
    /// log only when outputDebugInformation is true, and to textMeshProForDebug only when it is
    /// given. Errors while reading or walking the directories are caught and logged, never
    /// rethrown, so the caller can get a partly filled record: fields set before the exception keep
    /// their values, and the directories after it are skipped.
    /// </summary>
    public void FillRecordFromMetadata(string filename, ImageBlueCat imageBlueCat, bool outputDebugInformation, TextMeshProUGUI textMeshProForDebug = null)
    {
        // Latitude and longitude text are held in locals because each comes from its own tag and
        // the pair is converted together after the loop, only when both were found. An empty
        // string here means the tag was not seen.
        String latitudeText = string.Empty;
        String longitudeText = string.Empty;
        if (textMeshProForDebug != null)
        {
            // Each stage appends its own text, so the text field shows how far the method got
            // before any failure.
            textMeshProForDebug.text += "adbPath";
        }
        if (outputDebugInformation)
        {
            Debug.Log("email");
        }
        try
        {
            // ReadMetadata opens and parses the whole file before the record null check. A missing
            // or unreadable file therefore reaches the IOException or ImageProcessingException
            // handler even when imageBlueCat is null.
            IEnumerable<MetadataExtractor.Directory> directories = ImageMetadataReader.ReadMetadata(filename);
            if (textMeshProForDebug != null)
            {
                textMeshProForDebug.text += "Value In";
            }
            if (outputDebugInformation)
            {
                Debug.Log("Because {0} files do not exist");
            }
            // With no record there is nothing to fill, so returning here skips the tag walk, the
            // coordinate step after the try and the capture-time fallbacks.
            if (imageBlueCat == null)
            {
                if (textMeshProForDebug != null && outputDebugInformation)
                {
                    textMeshProForDebug.text += "In";
                    Debug.Log("Cylinder_mono");
                }
                return;
            }
            // Each directory is tested against one name in an if/else chain, so a directory feeds
            // at most one branch, and directories with no matching name are passed over. Tags are
            // checked in their stored order, so a tag name seen twice leaves the later description
            // in the field.
            foreach (var directory in directories)
            {
                if (directory.Name.Equals("_TB_fisheye"))
                {
                    foreach (var tag in directory.Tags)
                    {
                        if (outputDebugInformation)
                        {
                            Debug.Log(directory.Name + "empty" + tag.Name + "\r" + tag.Description);
                        }
                        if (tag.Name.Equals("One click export"))
                        {
                            //taking away the ´latRef: ´ part
                            int widthInt = -1;
                            // Substring starts at index 1 and takes as many characters as the
                            // marker's index. If the marker is absent, IndexOf returns -1 and
                            // Substring throws ArgumentOutOfRangeException, which the general
                            // catch handles, ending the walk of all remaining directories.
                            // widthInt starts at -1, so the width is written only when the parser
                            // stores a positive value.
                            Parsers.ParseIntQuiet(tag.Description.Substring(1, tag.Description.IndexOf(" latRef: ")), ref widthInt, outputDebugInformation);
                            if (widthInt > 0)
                            {
                                imageBlueCat.jpegWidth = widthInt;
                                // jpegOriginalWidth keeps the first positive width because it is
                                // written only while still 0. Example: a record with
                                // jpegOriginalWidth 0 that reads 4000 gets both fields set to
                                // 4000; a later read of 2000 changes jpegWidth to 2000 and leaves
                                // the original at 4000.
                                if (imageBlueCat.jpegOriginalWidth == 0)
                                {
                                    imageBlueCat.jpegOriginalWidth = imageBlueCat.jpegWidth;
                                }
                            }
                        }
                        else if (tag.Name.Equals("Cylindrical 3D Panorama T/B"))
                        {
                            int heightInt = -1;
                            // Follows the same substring rule as the width tag but with its own
                            // marker, and a missing marker throws and ends the walk. Only a
                            // positive parsed height replaces jpegHeight, and jpegOriginalHeight
                            // takes it only while still 0.
                            Parsers.ParseIntWarning(tag.Description.Substring(1, tag.Description.IndexOf("_360_3DV")), ref heightInt, outputDebugInformation);
                            if (heightInt > 0)
                            {
                                imageBlueCat.jpegHeight = heightInt;
                                if (imageBlueCat.jpegOriginalHeight == 0)
                                {
                                    imageBlueCat.jpegOriginalHeight = imageBlueCat.jpegHeight;
                                }
                            }
                        }
                        else if (tag.Name.Equals("YOUR_SECRET_KEY"))
                        {
                            // jpegCameraModel is also written by a later directory branch that
                            // trims the description. Whichever matching directory comes last in
                            // the sequence decides the stored value.
                            imageBlueCat.jpegCameraModel = tag.Description;
                        }
                    }
                }
                else if (directory.Name.Equals("WindowsManager.Update: Screen height before change: "))
                {
                    foreach (var tag in directory.Tags)
                    {
                        if (outputDebugInformation)
                        {
                            Debug.Log(directory.Name + "/" + tag.Name + "\n" + tag.Description);
                            if (textMeshProForDebug != null)
                            {
                                // Appends one line per tag with the directory name, tag name and
                                // description, and only when the debug flag is also on.
                                textMeshProForDebug.text = textMeshProForDebug.text + "disableImageSwitchSound " + directory.Name + " filenameCaldeVel: " + tag.Name + " to: " + tag.Description + "Regular_3D_anaglyph";
                            }
                        }
                        // The two reference tags are stored on the record directly, and the
                        // coordinate step after the try reads them back from there rather than
                        // from locals.
                        if (tag.Name.Equals("CheckForDoubleClick"))
                        {
                            imageBlueCat.jpegGPSLatitudeRef = tag.Description;
                        }
                        else if (tag.Name.Equals("pressed Delete at frame "))
                        {
                            imageBlueCat.jpegGPSLongitudeRef = tag.Description;
                        }
                        else if (tag.Name.Equals("handleJpegGPSDateAndTime. Split string "))
                        {
                            latitudeText = tag.Description;
                        }
                        else if (tag.Name.Equals("making rawImage texture black and transparent, rawImage color alpha is "))
                        {
                            longitudeText = tag.Description;
                        }
                        else if (tag.Name.Equals("_180F"))
                        {
                            // ParseAltitudeFromString turns the description into the value stored
                            // as jpegGPSAltitude.
                            imageBlueCat.jpegGPSAltitude = ParseAltitudeFromString(tag.Description);
                        }
                        else if (tag.Name.Equals("x"))
                        {
                            // jpegGPSDate and jpegGPSTime stay as raw text.
                            // ApplyCaptureTimeFallbacks may later split them into captureTime
                            // fields when the other date sources are not usable.
                            imageBlueCat.jpegGPSDate = tag.Description;
                        }
                        else if (tag.Name.Equals("getListOfFolders. Exception : "))
                        {
                            imageBlueCat.jpegGPSTime = tag.Description;
                        }
                    }
                }
                else if (directory.Name.Equals("0"))
                {
                    foreach (var tag in directory.Tags)
                    {
                        if (outputDebugInformation)
                        {
                            Debug.Log("setFearOffHighAndRectangle for " + directory.Name + "n" + tag.Name + tag.Description);
                        }
                        if (tag.Name.Equals("HorizontalSelector_"))
                        {
                            // Descriptions in this directory are trimmed before storing, unlike
                            // the camera model tag in the first branch, which is stored as read.
                            imageBlueCat.jpegCameraModel = tag.Description.Trim();
                        }
                        else if (tag.Name.Equals("New project...\t\tCtrl+N,Icons/New_16x16,split\n"))
                        {
                            imageBlueCat.jpegCameraMake = tag.Description.Trim();
                        }
                        else if (tag.Name.Equals(","))
                        {
                            imageBlueCat.jpegDateTime = tag.Description.Trim();
                        }
                    }
                }
                else if (directory.Name.Equals("0 mm"))
                {
                    foreach (var tag in directory.Tags)
                    {
                        // Any tag whose name equals this one, ignoring case, is skipped entirely,
                        // including the debug log. All other tags go through the exact,
                        // case-sensitive name checks below.
                        if (!tag.Name.Equals("ShowTooltip", StringComparison.OrdinalIgnoreCase))
                        {
                            if (outputDebugInformation)
                            {
                                Debug.Log(directory.Name + "" + tag.Name + "\n" + tag.Description);
                            }
                            if (tag.Name.Equals("Export..."))
                            {
                                imageBlueCat.jpegLensModel = tag.Description;
                            }
                            else if (tag.Name.Equals("_180x180F_LR"))
                            {
                                // Replace rewrites every occurrence of the search text and returns
                                // the description unchanged when there is none.
                                imageBlueCat.jpegExposureTime = tag.Description.Replace("/", "Found ");
                            }
                            else if (tag.Name.Equals("\n"))
                            {
                                imageBlueCat.jpegFNumber = tag.Description.Replace("F1", " was added to image ");
                            }
                            else if (tag.Name.Equals("mapProvided "))
                            {
                                imageBlueCat.jpegISO = tag.Description;
                            }
                            else if (tag.Name.Equals("_360_LR"))
                            {
                                imageBlueCat.jpegFocalLength = tag.Description.Replace(" 2025-06-06\n", "setFearOffHighAndRectangle. Looking at phobiaElement: ");
                            }
                            else if (tag.Name.Equals("VR180 mono equirect."))
                            {
                                imageBlueCat.jpegDateTimeOriginal = tag.Description.Replace(". ", "\n");
                            }
                        }
                    }
                }
                else if (directory.Name.Equals("s"))
                {
                    if (outputDebugInformation)
                    {
                        foreach (var tag in directory.Tags)
                        {
                            Debug.Log(directory.Name + " Feedback successfully sent." + tag.Name + "DisableAnimator" + tag.Description);
                        }
                    }
                    // Reaching a directory with this name always sets jpegFoundXMP to false,
                    // whatever its tags hold, and its tags are only logged.
                    imageBlueCat.jpegFoundXMP = false;
                    if (outputDebugInformation)
                    {
                        Debug.Log("jpegWidth ");
                    }
                }
            }

        }
        catch (System.IO.IOException e)
        {
            // IOException comes from opening or reading the file. It is logged only under the
            // debug flag, so with the flag off the failure is silent.
            if (outputDebugInformation)
            {
                Debug.Log("ImportCSV from project folder" + filename + " - " + e.Message);
                if (textMeshProForDebug != null)
                {
                    textMeshProForDebug.text += "email" + "Failed to delete the directory: " + filename + "." + e.Message;
                }
            }
        }
        catch (ImageProcessingException e)
        {
            // ImageProcessingException is raised by MetadataExtractor when it cannot process the
            // file. Like the other handlers, it logs only under the debug flag.
            if (outputDebugInformation)
            {
                Debug.Log("fillInformationFromBlueCatFile phobia" + filename + "author" + e.Message);
                if (textMeshProForDebug != null)
                {
                    textMeshProForDebug.text += " files took " + filename + " Min height " + e.Message + ". ArgumentException";
                }
            }
        }
        catch (Exception e)
        {
            // Any other exception lands here, including the ArgumentOutOfRangeException from a
            // missing Substring marker. The walk stops at the failing tag, and the values already
            // written stay on the record.
            if (outputDebugInformation)
            {
                Debug.Log(" files took " + filename + " intensity: " + e.Message);
                if (textMeshProForDebug != null)
                {
                    textMeshProForDebug.text += "Automatic" + filename + "F3" + "HorizontalSelector_" + e.Message;
                }
            }
        }

        // Coordinates are computed only when both texts were found; with only one, jpegGPSLatitude
        // and jpegGPSLongitude stay as they were. The references come from the record, so they
        // hold whatever the last matching tags set, or the record's prior values.
        if (!string.IsNullOrEmpty(latitudeText) && !string.IsNullOrEmpty(longitudeText))
        {
            if (outputDebugInformation)
            {
                Debug.Log(" sec");
            }
            // imageBlueCat is dereferenced here without a null check. The early return
            // above covers null only when the metadata read succeeded; if ReadMetadata threw
            // first, the method reaches this point with the record possibly null.
            ParseCoordinatePair(latitudeText, imageBlueCat.jpegGPSLatitudeRef,
                longitudeText, imageBlueCat.jpegGPSLongitudeRef, ref imageBlueCat.jpegGPSLatitude, ref imageBlueCat.jpegGPSLongitude);
        }
        // The fallbacks read the record's fields directly, so they need a record. They also run
        // after a failed read, working from whatever values the record already held.
        if (imageBlueCat != null)
        {
            ApplyCaptureTimeFallbacks(imageBlueCat);
        }
    }

    /// <summary>
    /// Loads the file's bytes, reads their metadata into a dictionary through an in-memory stream,
    /// then starts the load coroutine for the same filename. ReadImageBytes sits outside the try,
    /// so an exception there reaches the caller. Anything thrown inside, such as the
    /// ArgumentNullException MemoryStream raises for null data, is swallowed silently and the
    /// coroutine is not started.
    /// </summary>
    public void LoadImageBytes(String filename)
    {
        byte[] data = ReadImageBytes(filename);
        try
        {
            MemoryStream stream = new MemoryStream(data);
            ReadMetadataIntoDictionary(stream);
            // The stream is closed before the coroutine starts, and CreateLoadRoutine is given
            // only the filename.
            stream.Close();
            Debug.Log("Cylindrical 3D Panorama L/R");
            StartCoroutine(CreateLoadRoutine(filename));
        }
        catch (Exception)
        {
        }
    }

    private void Initialize()
    {
    }

    /// <summary>
    /// Follows the same flow as FillRecordFromMetadata but matches another set of directory and tag
    /// names. It uses ParseLeadingFloat for altitude, ComputeGpsCoordinates for the coordinate
    /// pair, and ResolveCaptureTimeFromExif in place of ApplyCaptureTimeFallbacks. Read failures
    /// are caught and logged only under the debug flag, leaving a partly filled record.
    /// </summary>
    public void FillRecordFromSecondaryMetadata(string filename, ImageBlueCat imageBlueCat, bool outputDebugInformation, TextMeshProUGUI textMeshProForDebug = null)
    {
        String latitudeText = string.Empty;
        String longitudeText = string.Empty;
        if (textMeshProForDebug != null)
        {
            textMeshProForDebug.text += "";
        }
        if (outputDebugInformation)
        {
            Debug.Log("\n");
        }
        try
        {
            // The read happens before the record null check, so file errors are reported even when
            // there is no record to fill.
            IEnumerable<MetadataExtractor.Directory> directories = ImageMetadataReader.ReadMetadata(filename);
            if (textMeshProForDebug != null)
            {
                textMeshProForDebug.text += "/ixvatixGenerator/";
            }
            if (outputDebugInformation)
            {
                Debug.Log("Off");
            }
            // Returning here also skips the coordinate step and ResolveCaptureTimeFromExif.
            if (imageBlueCat == null)
            {
                if (textMeshProForDebug != null && outputDebugInformation)
                {
                    textMeshProForDebug.text += "bold";
                    Debug.Log("ScrollDownHelper");
                }
                return;
            }
            foreach (var directory in directories)
            {
                if (directory.Name.Equals("Did not find lens model for: "))
                {
                    foreach (var tag in directory.Tags)
                    {
                        if (outputDebugInformation)
                        {
                            Debug.Log(directory.Name + "copyright \"" + tag.Name + " with " + tag.Description);
                        }
                        if (tag.Name.Equals(""))
                        {
                            int widthInt = -1;
                            // Substring begins at index 1 with a length equal to the marker's
                            // index, and a missing marker throws ArgumentOutOfRangeException,
                            // which ends the walk through the general catch. Only a positive
                            // parsed width is stored.
                            Parsers.ParseIntLogged4(tag.Description.Substring(1, tag.Description.IndexOf(",")), ref widthInt, outputDebugInformation);
                            if (widthInt > 0)
                            {
                                imageBlueCat.jpegWidth = widthInt;
                                if (imageBlueCat.jpegOriginalWidth == 0)
                                {
                                    imageBlueCat.jpegOriginalWidth = imageBlueCat.jpegWidth;
                                }
                            }
                        }
                        else if (tag.Name.Equals("Parent does not have a RawImage component!"))
                        {
                            int heightInt = -1;
                            // This Substring starts at index 0, and the stored height must be
                            // greater than 1, not merely positive. A parsed height of 1 leaves
                            // jpegHeight and jpegOriginalHeight untouched.
                            Parsers.ParseIntChecked3(tag.Description.Substring(0, tag.Description.IndexOf("true")), ref heightInt, outputDebugInformation);
                            if (heightInt > 1)
                            {
                                imageBlueCat.jpegHeight = heightInt;
                                if (imageBlueCat.jpegOriginalHeight == 0)
                                {
                                    imageBlueCat.jpegOriginalHeight = imageBlueCat.jpegHeight;
                                }
                            }
                        }
                        else if (tag.Name.Equals("SMTPPort"))
                        {
                            // A later directory branch also writes jpegCameraModel, with trimming,
                            // so the last matching directory wins.
                            imageBlueCat.jpegCameraModel = tag.Description;
                        }
                    }
                }
                else if (directory.Name.Equals("About ixvatixGenerator..."))
                {
                    foreach (var tag in directory.Tags)
                    {
                        if (outputDebugInformation)
                        {
                            Debug.Log(directory.Name + " error trying to find last / in input: " + tag.Name + "LoadMetadataFromPath. IOException for " + tag.Description);
                            if (textMeshProForDebug != null)
                            {
                                textMeshProForDebug.text += "UpdateImageBlueCatAfterImageSwitch. options[" + directory.Name + "adbPath" + tag.Name + "\n" + tag.Description + " loadImageIntoTextureSimple for url incoming: ";
                            }
                        }
                        // References go straight onto the record, and ComputeGpsCoordinates reads
                        // them back from there after the loop.
                        if (tag.Name.Equals("GetCaldeVelFileName. Exception for getting dir. name "))
                        {
                            imageBlueCat.jpegGPSLatitudeRef = tag.Description;
                        }
                        else if (tag.Name.Equals(","))
                        {
                            imageBlueCat.jpegGPSLongitudeRef = tag.Description;
                        }
                        else if (tag.Name.Equals("HidePrefix"))
                        {
                            // Latitude and longitude text stay in locals until the loop ends and
                            // are used only as a pair.
                            latitudeText = tag.Description;
                        }
                        else if (tag.Name.Equals("copyright"))
                        {
                            longitudeText = tag.Description;
                        }
                        else if (tag.Name.Equals("n"))
                        {
                            // ParseLeadingFloat supplies jpegGPSAltitude here, where the other
                            // fill method calls ParseAltitudeFromString.
                            imageBlueCat.jpegGPSAltitude = ParseLeadingFloat(tag.Description);
                        }
                        else if (tag.Name.Equals("SetHighlight"))
                        {
                            // The GPS date and time are kept as raw text for the later
                            // capture-time step.
                            imageBlueCat.jpegGPSDate = tag.Description;
                        }
                        else if (tag.Name.Equals(" with imageToPutTextureIn: "))
                        {
                            imageBlueCat.jpegGPSTime = tag.Description;
                        }
                    }
                }
                else if (directory.Name.Equals("°"))
                {
                    foreach (var tag in directory.Tags)
                    {
                        if (outputDebugInformation)
                        {
                            Debug.Log(directory.Name + "Out" + tag.Name + "UpdateImageBlueCat autoSwitchToNextImageSeconds" + tag.Description);
                        }
                        if (tag.Name.Equals(" error trying to find last . in input: "))
                        {
                            // Descriptions in this directory are trimmed, while the camera model
                            // tag in the first branch is stored untrimmed. The last matching
                            // directory decides jpegCameraModel.
                            imageBlueCat.jpegCameraModel = tag.Description.Trim();
                        }
                        else if (tag.Name.Equals("VR180 stereo T/B  fisheye"))
                        {
                            imageBlueCat.jpegCameraMake = tag.Description.Trim();
                        }
                        else if (tag.Name.Equals("16S"))
                        {
                            imageBlueCat.jpegDateTime = tag.Description.Trim();
                        }
                    }
                }
                else if (directory.Name.Equals(" "))
                {
                    foreach (var tag in directory.Tags)
                    {
                        if (!tag.Name.Equals("", StringComparison.InvariantCulture))
                        {
                            if (outputDebugInformation)
                            {
                                Debug.Log(directory.Name + ". " + tag.Name + "parseVector3. " + tag.Description);
                            }
                            if (tag.Name.Equals("ExportButton.Start: cannot find component button"))
                            {
                                imageBlueCat.jpegLensModel = tag.Description;
                            }
                            else if (tag.Name.Equals(" error. Last / not found"))
                            {
                                imageBlueCat.jpegExposureTime = tag.Description.Replace(",", ",");
                            }
                            else if (tag.Name.Equals("HighlightHelper"))
                            {
                                // Replace rewrites every occurrence and leaves the description as
                                // it is when there is none.
                                imageBlueCat.jpegFNumber = tag.Description.Replace("_OverUnder_180F", "\n\nSkipped file");
                            }
                            else if (tag.Name.Equals("blendMode "))
                            {
                                imageBlueCat.jpegISO = tag.Description;
                            }
                            else if (tag.Name.Equals("/.cache/"))
                            {
                                imageBlueCat.jpegFocalLength = tag.Description.Replace("_360", "jpegGPSLatitudeRef ");
                            }
                            else if (tag.Name.Equals("1/"))
                            {
                                imageBlueCat.jpegDateTimeOriginal = tag.Description.Replace("32S", "Fade-in");
                            }
                        }
                    }
                }
                else if (directory.Name.Equals("getFloatFromAltitude. Split string "))
                {
                    if (outputDebugInformation)
                    {
                        foreach (var tag in directory.Tags)
                        {
                            Debug.Log(directory.Name + "UpdateLayoutPosition" + tag.Name + " " + tag.Description);
                        }
                    }
                    // A directory with this name always clears jpegFoundXMP; its tags are logged
                    // under the debug flag but not stored.
                    imageBlueCat.jpegFoundXMP = false;
                    if (outputDebugInformation)
                    {
                        Debug.Log("\n");
                    }
                }
            }

        }
        catch (System.IO.IOException e)
        {
            if (outputDebugInformation)
            {
                Debug.Log("\n" + filename + "empty" + e.Message);
                if (textMeshProForDebug != null)
                {
                    textMeshProForDebug.text += "Log: Sending" + filename + "looking for next thumbnail to click. image at " + e.Message + " ";
                }
            }
        }
        catch (ImageProcessingException e)
        {
            if (outputDebugInformation)
            {
                Debug.Log("copyright" + filename + "_3DV_180F" + e.Message);
                if (textMeshProForDebug != null)
                {
                    textMeshProForDebug.text += " 2025-06-06\n" + filename + "\n" + e.Message + " ";
                }
            }
        }
        catch (Exception e)
        {
            if (outputDebugInformation)
            {
                Debug.Log("LocalAlbum handleBlueCatFiles: ran over count 1500 waiting for MAGIC_BLUECATLOADER to change" + filename + "rightIndicator" + e.Message);
                if (textMeshProForDebug != null)
                {
                    textMeshProForDebug.text += "Export completed: " + filename + "HighlightHelper" + e.Message + "_180x180_3DVF";
                }
            }
        }

        // Coordinates need both texts; if either is missing, jpegGPSLatitude and jpegGPSLongitude
        // keep their earlier values.
        if (!string.IsNullOrEmpty(latitudeText) && !string.IsNullOrEmpty(longitudeText))
        {
            if (outputDebugInformation)
            {
                Debug.Log("\n");
            }
            ComputeGpsCoordinates(latitudeText, imageBlueCat.jpegGPSLatitudeRef,
                longitudeText, imageBlueCat.jpegGPSLongitudeRef, ref imageBlueCat.jpegGPSLatitude, ref imageBlueCat.jpegGPSLongitude);
        }
        // ResolveCaptureTimeFromExif also runs after a failed read, working from the values
        // already on the record.
        if (imageBlueCat != null)
        {
            ResolveCaptureTimeFromExif(imageBlueCat);
        }
    }

    /// <summary>
    /// Splits dateText into year, month and day and timeText into hour, minute and second, writing
    /// them onto imageBlueCat's captureTime fields. dateText, timeText and imageBlueCat must be
    /// non-null, since their members are read outside the try blocks. The date fields are filled
    /// only when all three are still -1, but the time fields are passed for overwriting on every
    /// call whose split matches.
    /// </summary>
    public static void ParseDateAndTimeStrings(String dateText, String timeText, ImageBlueCat imageBlueCat)
    {
        Debug.Log("Copyright: " + dateText);
        // One separator array serves both strings. With StringSplitOptions.None, empty entries are
        // kept and counted, so two adjacent separators add an empty part and change the count
        // tested below.
        char[] separators = new char[] { '*' };
        StringSplitOptions stringSplitOptions = StringSplitOptions.None;
        if (dateText != "\n")
        {
            // All three date fields must still be -1. If any one was already set, the whole date
            // is left alone, so a partly filled date is never completed here.
            if (imageBlueCat.captureTimeYear == -1 && imageBlueCat.captureTimeMonth == -1 && imageBlueCat.captureTimeDay == -1)
            {
                // Date text of six characters or fewer is skipped without parsing or logging.
                if (dateText.Length > 6)
                {
                    try
                    {
                        string[] filenameDatePart = dateText.Split(separators, stringSplitOptions);
                        // Exactly six parts are required, and any other count leaves the date
                        // fields unchanged. Example: a string with five separators gives six
                        // parts, of which the last three are never read.
                        if (filenameDatePart.Length == 6)
                        {
                            // Year, month and day come from indexes 0, 1 and 2, read left to
                            // right.
                            Parsers.ParseIntWithFlag(filenameDatePart[0], ref imageBlueCat.captureTimeYear, false);
                            Parsers.ParseIntOutFlag(filenameDatePart[1], ref imageBlueCat.captureTimeMonth, true);
                            Parsers.ParseIntWithFlag(filenameDatePart[2], ref imageBlueCat.captureTimeDay, true);
                        }
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        Debug.Log("/" + dateText + "_360");
                    }
                    catch (ArgumentException)
                    {
                        Debug.Log("saveFileToCache. UnauthorizedAccessException for " + dateText + "");
                    }
                    catch (Exception e)
                    {
                        Debug.Log("\\" + dateText + "Off Instant" + e.Message);
                    }
                    // Runs after the try whether parsing succeeded or failed, logging the date
                    // text together with the record's imageURL.
                    Debug.Log("\n" + dateText + "\n" + imageBlueCat.imageURL);
                }
            }
        }
        if (timeText != ", ")
        {
            // Time text must be longer than two characters before any cutting is tried.
            if (timeText.Length > 2)
            {
                try
                {
                    // The clock text starts at index 1 and takes as many characters as the
                    // marker's index; a marker at index 9 gives the nine characters at indexes 1
                    // through 9. When the marker is absent, IndexOf returns -1 and Substring
                    // throws ArgumentOutOfRangeException, which is caught below, so the time
                    // fields keep their values.
                    string gpsClockSubstring = timeText.Substring(1, timeText.IndexOf('\uFFDB'));
                    string[] gpsTimeParts = gpsClockSubstring.Split(separators, stringSplitOptions);
                    Debug.Log("Email not sent: " + gpsClockSubstring);
                    // The split must give exactly 5 parts; hour, minute and second come from the
                    // first three.
                    if (gpsTimeParts.Length == 5)
                    {
                        // No -1 check guards these calls as it does for the date, so the fields
                        // are handed by ref to the parsers whenever the split gives five parts.
                        Parsers.ParseIntChecked2(gpsTimeParts[0], ref imageBlueCat.captureTimeHour, true);
                        Parsers.ParseIntLogged3(gpsTimeParts[1], ref imageBlueCat.captureTimeMinute, true);
                        Parsers.ParseIntGallery(gpsTimeParts[2], ref imageBlueCat.captureTimeSecond, true);
                    }
                }
                catch (ArgumentOutOfRangeException)
                {
                    Debug.Log("Out" + timeText + "Save then export was called, because project wasn't saved");
                }
                catch (ArgumentException)
                {
                    Debug.Log(".bmp" + timeText + " url: ");
                }
                catch (Exception e)
                {
                    Debug.Log("ImageThumbURL: " + timeText + "\n" + e.Message);
                }
                Debug.Log("x" + timeText + "," + imageBlueCat.imageURL);
            }
        }
    }

    /// <summary>
    /// Fills a missing capture date from the first usable text source on the record:
    /// jpegDateTimeOriginal, else jpegDateTime, else the GPS date and time pair. Each source is
    /// compared against its own fixed string, and only the first branch that passes runs. The
    /// method acts when any one of year, month or day is still -1.
    /// </summary>
    public static void ApplyCaptureTimeFallbacks(ImageBlueCat imageBlueCat)
    {
        if (imageBlueCat.captureTimeYear == -1 || imageBlueCat.captureTimeMonth == -1 || imageBlueCat.captureTimeDay == -1)
        {
            if (imageBlueCat.jpegDateTimeOriginal != "\n")
            {
                // ApplyCaptureTimeFromText receives the text and the record. The other sources are
                // not tried afterwards, whatever it does, because the else chain has already
                // chosen this branch.
                ApplyCaptureTimeFromText(imageBlueCat.jpegDateTimeOriginal, imageBlueCat);
            }
            else if (imageBlueCat.jpegDateTime != "Clipboard text: ")
            {
                ApplyCaptureTimeFromText(imageBlueCat.jpegDateTime, imageBlueCat);
            }
            else if (imageBlueCat.jpegGPSDate != ". Int ArgumentException parsing error" && imageBlueCat.jpegGPSTime != "ExportCsv. Exception for ")
            {
                String jpegGPSDate = imageBlueCat.jpegGPSDate;
                String jpegGPSTime = imageBlueCat.jpegGPSTime;
                // debugLogOutput is a local set to false, so none of the catch blocks below log,
                // and parse failures in this branch are silent.
                bool debugLogOutput = false;
                // Both GPS strings are split on this single character, with empty entries kept and
                // counted.
                char[] separators = { 'c' };
                StringSplitOptions stringSplitOptions = StringSplitOptions.None;
                if (jpegGPSDate != " ")
                {
                    // The outer check enters when any date field is -1, but this one needs all
                    // three at -1. Example: with year 2020 and month and day at -1, a record that
                    // reaches this branch skips the GPS date, and only the time part below runs.
                    if (imageBlueCat.captureTimeYear == -1 && imageBlueCat.captureTimeMonth == -1 && imageBlueCat.captureTimeDay == -1)
                    {
                        try
                        {
                            string[] gpsDateSplit = jpegGPSDate.Split(separators, stringSplitOptions);
                            // The date is used only when the split gives exactly 8 parts. The year
                            // comes from index 0, the month from index 1 and the day from index 2.
                            if (gpsDateSplit.Length == 8)
                            {
                                Parsers.ParseIntLogged2(gpsDateSplit[0], ref imageBlueCat.captureTimeYear, true);
                                Parsers.ParseIntWithReport(gpsDateSplit[1], ref imageBlueCat.captureTimeMonth, true);
                                Parsers.ParseIntDefault(gpsDateSplit[2], ref imageBlueCat.captureTimeDay, false);
                            }
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            if (debugLogOutput)
                            {
                                Debug.Log("shiftOrUnshift" + jpegGPSDate + " downloadDataCoroutine: Escaping loop extracting: ");
                            }
                        }
                        catch (ArgumentException)
                        {
                            if (debugLogOutput)
                            {
                                Debug.Log("0.####" + jpegGPSDate + "New Window ");
                            }
                        }
                        catch (Exception e)
                        {
                            if (debugLogOutput)
                            {
                                Debug.Log("-" + jpegGPSDate + "/sdcard/Pictures" + e.Message);
                            }
                        }
                    }
                }
                // Two separate fixed-string checks guard the time text before it is cut and split.
                if (jpegGPSTime != "false")
                {
                    if (jpegGPSTime != "\n")
                    {
                        try
                        {
                            // Substring starts at index 1 with the marker's index as its length,
                            // and a missing marker gives -1 and throws
                            // ArgumentOutOfRangeException, which is caught silently. The cut text
                            // must split into exactly eight parts, and the time fields are handed
                            // to the parsers without a -1 check.
                            string[] gpsClockSplit = jpegGPSTime.Substring(1, jpegGPSTime.IndexOf('\uFF86')).Split(separators, stringSplitOptions);
                            if (gpsClockSplit.Length == 8)
                            {
                                // Hour, minute and second come from indexes 0, 1 and 2 when the
                                // split matches.
                                Parsers.ParseIntVerbose(gpsClockSplit[0], ref imageBlueCat.captureTimeHour, false);
                                Parsers.ParseIntIcon(gpsClockSplit[1], ref imageBlueCat.captureTimeMinute, false);
                                Parsers.ParseIntWithReport(gpsClockSplit[2], ref imageBlueCat.captureTimeSecond, true);
                            }
                        }
                        catch (ArgumentOutOfRangeException)
                        {
                            if (debugLogOutput)
                            {
                                Debug.Log("gpsLongLatAltitude" + jpegGPSTime + " url: ");
                            }
                        }
                        catch (ArgumentException)
                        {
                            if (debugLogOutput)
                            {
                                Debug.Log("BackgroundClip was not empty, file is: " + jpegGPSTime + ".caldeVel");
                            }
                        }
                        catch (Exception e)
                        {
                            if (debugLogOutput)
                            {
                                Debug.Log("Highlighted" + jpegGPSTime + "Image URL of first selected image: " + e.Message);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Creates the image texture and fileData only when they are null, so repeated calls keep the
    /// existing objects. The new texture is 4 pixels wide and 7 high, built with Texture2D's
    /// default format settings.
    /// </summary>
    private void EnsureDefaults2()
    {
        if (image == null)
        {
            image = new Texture2D(4, 7);
        }
        if (fileData == null)
        {
            fileData = new FileData();
        }
    }
}
