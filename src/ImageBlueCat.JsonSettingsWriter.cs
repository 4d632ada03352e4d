/*
 * Writes the component's image settings to a text file as quoted key/value pairs. It also opens
 * the image's folder in Explorer and maps format names to the ImageFormat enum. SaveSettingsToFile
 * builds the whole text by string concatenation from the fields and skips most keys when their
 * value matches a particular value. It then writes the text in one step, replacing any existing
 * file. The usingLessPrivilegesFolder flag switches to a reduced variant: the app version stands
 * in for imageURL, audio paths lose their folders unless they are resource files, and the
 * image-name and jpeg fields are left out. SetImageFormat matches names case-insensitively, and
 * text it doesn't recognise leaves the current format unchanged.
 */
using System;
using System.IO;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using MetadataExtractor;
using MetadataExtractor.Formats.Exif;
using MetadataExtractor.Formats.Jpeg;
using MetadataExtractor.Formats.Xmp;
using OverlayElement = NamedRect; // the older name of NamedRect


public partial class ImageBlueCat : MonoBehaviour
{
    /// <summary>
    /// Builds the full text in memory and writes it at the end. Every error is caught and logged
    /// with Debug.Log, never rethrown, so a caller cannot tell from the call whether the file was
    /// written. With usingLessPrivilegesFolder true, the URLs, the timeline flag, imageName and
    /// every jpeg field are omitted.
    /// </summary>
    public void SaveSettingsToFile(string filePath, bool usingLessPrivilegesFolder = false)
    {
        try
        {
            // Every key after the first is appended with a leading ",\n", so the imageURL key
            // opened in both branches below must stay first for the separators to line up.
            string json = string.Empty;

            // The normal variant writes the image URL, the optional depth and thumbnail URLs and
            // the timeline flag; the reduced variant writes only the opening key.
            if (usingLessPrivilegesFolder == false)
            {
                // The URL goes between the quotes exactly as it stands; only some later fields get
                // characters replaced before insertion.
                json += "{\n\"imageURL\": \"" + imageURL + "\"";

                if (!string.IsNullOrEmpty(depthImageURL))
                {
                    json += ",\n\"depthImageURL\": \"" + depthImageURL + "\"";
                }
                if (!string.IsNullOrEmpty(imageThumbURL))
                {
                    json += ",\n\"imageThumbURL\": \"" + imageThumbURL + "\"";
                }
                if (!string.IsNullOrEmpty(imageThumbMediumURL))
                {
                    json += ",\n\"imageThumbMediumURL\": \"" + imageThumbMediumURL + "\"";
                }
                // The timeline flag is written even when false; bool.ToString gives "True" or
                // "False", so the value is a capitalised string.
                json += ",\n\"imageTimelineActive\": \"" + imageTimelineActive.ToString() + "\"";
            }
            else
            {
                // In the reduced variant the imageURL key carries Application.version instead of a
                // path, which keeps the same first key and separator pattern.
                json += "{\n\"imageURL\": \"" + Application.version + "\"";
            }

            // The volume, loop and delay keys depend on audioBackgroundFile: with no background
            // file, none of them is written, whatever its value.
            if (!string.IsNullOrEmpty(audioBackgroundFile))
            {
                // Full paths are kept in the normal variant, or when FileHelper.isResourceFile
                // returns true for the file; commas are removed, so "a,b.ogg" is written as
                // "ab.ogg".
                if (usingLessPrivilegesFolder == false || FileHelper.isResourceFile(audioBackgroundFile))
                {
                    json += ",\n\"audioBackgroundFile\": \"" + audioBackgroundFile.Replace(",", "") + "\"";
                }
                else
                {
                    // Otherwise only the file name is kept through Path.GetFileName, e.g.
                    // "C:\music\song.ogg" becomes "song.ogg"; no comma removal happens in this
                    // branch.
                    string noPathAudioBackground = Path.GetFileName(audioBackgroundFile);
                    json += ",\n\"audioBackgroundFile\": \"" + noPathAudioBackground + "\"";
                }
                // The format "0.####" with the invariant culture gives at most four decimals and
                // always a dot: 0.75 gives "0.75", 1 gives "1", 0.123456 gives "0.1235".
                json += ",\n\"scaleAudioBackgroundVolume\": \"" + scaleAudioBackgroundVolume.ToString("0.####", CultureInfo.InvariantCulture) + "\"";
                // The background loop flag is written only when false, so a missing key means it
                // was true.
                if (loopAudioBackground != true)
                {
                    json += ",\n\"loopAudioBackground\": \"" + loopAudioBackground.ToString() + "\"";
                }
                // A zero delay is omitted; any other value, negative included, is written as an
                // integer string.
                if (delayAudioBackgroundPlaybackMs != 0)
                {
                    json += ",\n\"delayAudioBackgroundPlaybackMs\": \"" + delayAudioBackgroundPlaybackMs.ToString() + "\"";
                }
            }
            // Same layout as the background block: the voice-over volume, loop and delay are only
            // written when a voice-over file is set.
            if (!string.IsNullOrEmpty(audioVoiceOverFile))
            {
                if (usingLessPrivilegesFolder == false)
                {
                    // In the normal variant newlines in the path become spaces; commas are left as
                    // they are here, unlike the background file.
                    json += ",\n\"audioVoiceOverFile\": \"" + audioVoiceOverFile.Replace("\n", " ") + "\"";
                }
                else
                {
                    string noPathAudioVoiceoverBackground = Path.GetFileName(audioVoiceOverFile);
                    json += ",\n\"audioVoiceOverFile\": \"" + noPathAudioVoiceoverBackground + "\"";
                }
                json += ",\n\"scaleAudioVoiceOverVolume\": \"" + scaleAudioVoiceOverVolume.ToString("0.####", CultureInfo.InvariantCulture) + "\"";
                // The opposite sense to loopAudioBackground: this flag is written only when true.
                if (loopAudioVoiceOver == true)
                {
                    json += ",\n\"loopAudioVoiceOver\": \"" + loopAudioVoiceOver.ToString() + "\"";
                }
                if (delayAudioVoiceOverPlaybackMs != 0)
                {
                    json += ",\n\"delayAudioVoiceOverPlaybackMs\": \"" + delayAudioVoiceOverPlaybackMs.ToString() + "\"";
                }
            }
            // The invariant culture keeps the decimal separator a dot on any system locale, e.g.
            // 2.5 gives "2.5" rather than "2,5".
            if (autoSwitchToNextImageSeconds != 0f)
            {
                json += ",\n\"autoSwitchToNextImageSeconds\": \"" + autoSwitchToNextImageSeconds.ToString(CultureInfo.InvariantCulture) + "\"";
            }
            if (mapProvided != false)
            {
                json += ",\n\"mapProvided\": \"" + mapProvided.ToString() + "\"";
            }
            // Enum values are written by name through ToString, which matches the names
            // SetImageFormat below accepts for the formats it lists.
            if (imageFormat != ImageBlueCat.ImageFormat.Unknown)
            {
                json += ",\n\"imageFormat\": \"" + imageFormat.ToString() + "\"";
            }
            // Width and height are written together when either is non-zero, e.g. (4096, 0) writes
            // width "4096" and height "0".
            if (imageResolution != Vector2.zero)
            {
                json += ",\n\"imageResolutionWidth\": \"" + imageResolution.x.ToString(CultureInfo.InvariantCulture) + "\"";
                json += ",\n\"imageResolutionHeight\": \"" + imageResolution.y.ToString(CultureInfo.InvariantCulture) + "\"";
            }
            if (imageFilter != ImageBlueCat.ImageFilter.None)
            {
                json += ",\n\"imageFilter\": \"" + imageFilter.ToString() + "\"";
            }
            if (imageEnvironment != ImageBlueCat.EnvironmentKind.None)
            {
                json += ",\n\"imageEnvironment\": \"" + imageEnvironment.ToString() + "\"";
                // The effect colour is considered only for these four precipitation kinds; for any
                // other environment it is never written.
                if (imageEnvironment == ImageBlueCat.EnvironmentKind.Rain ||
                    imageEnvironment == ImageBlueCat.EnvironmentKind.Snow ||
                    imageEnvironment == ImageBlueCat.EnvironmentKind.SnowRain ||
                    imageEnvironment == ImageBlueCat.EnvironmentKind.RainSnow
                  )
                {
                    // The colour (243/255, 243/255, 243/255) with alpha 1 from the three-argument
                    // constructor is skipped; any other colour, including one differing only in
                    // alpha, is written.
                    if (imageEnvironmentEffectColor != new Color(243.0f / 255.0f, 243.0f / 255.0f, 243.0f / 255.0f))
                    {
                        // Converting to Color32 turns each 0..1 channel into a 0..255 byte, so
                        // integers are written, e.g. 1.0 gives 255; alpha is not written.
                        Color32 c = imageEnvironmentEffectColor;
                        json += ",\n\"imageEnvironmentEffectColorR\": \"" + c.r.ToString() + "\"";
                        json += ",\n\"imageEnvironmentEffectColorG\": \"" + c.g.ToString() + "\"";
                        json += ",\n\"imageEnvironmentEffectColorB\": \"" + c.b.ToString() + "\"";
                    }
                }
            }
            // Overlay elements are written only when the list holds at least one entry.
            if (phobiaElements.Count > 0)
            {
                // Each entry becomes one braced object: name and active when its rect equals
                // Rect.zero, otherwise name and the four rect values without the active flag.
                foreach (OverlayElement phobiaElement in phobiaElements)
                {
                    if (phobiaElement.rectInImage == Rect.zero)
                    {
                        json += "{";
                        json += "\"name\":\"" + phobiaElement.name + "\",";
                        json += "\"active\":\"" + phobiaElement.active.ToString() + "\"";
                        json += "}";
                    }
                    else
                    {
                        json += "{";
                        json += "\"name\":\"" + phobiaElement.name + "\",";
                        // These floats use ToString without the invariant culture, so the decimal
                        // separator follows the current culture, e.g. 0.5 may come out as "0,5".
                        json += "\"rectInImageX\":\"" + phobiaElement.rectInImage.x.ToString() + "\",";
                        json += "\"rectInImageY\":\"" + phobiaElement.rectInImage.y.ToString() + "\",";
                        json += "\"rectInImageW\":\"" + phobiaElement.rectInImage.width.ToString() + "\",";
                        json += "\"rectInImageH\":\"" + phobiaElement.rectInImage.height.ToString() + "\"";
                        json += "}";
                    }
                }
            }
            if (!string.IsNullOrEmpty(description))
            {
                // The description is rewritten before insertion: commas become "-", backslashes
                // "/", and newlines "|||". For example, "Hi, there\nbye" becomes "Hi-
                // there|||bye". A reader can restore the newlines but not the original commas or
                // backslashes.
                string cleanDescription = description.Replace(",", "-");
                cleanDescription = cleanDescription.Replace("\\", "/");
                cleanDescription = cleanDescription.Replace("\n", "|||");
                json += ",\n\"description\": \"" + cleanDescription + "\"";
            }
            // metaData is inserted unchanged, with no character replacement.
            if (!string.IsNullOrEmpty(metaData))
            {
                json += ",\n\"metaData\": \"" + metaData + "\"";
            }
            if (!string.IsNullOrEmpty(copyright))
            {
                json += ",\n\"showCopyright\": \"" + showCopyright.ToString() + "\"";
                json += ",\n\"copyright\": \"" + copyright + "\"";
            }
            // Display flags are written only when they differ from the values tested here:
            // showGPS, showDate and showExif when false, showTime and showOnlyYear when true.
            if (showGPS != true)
            {
                json += ",\n\"showGPS\": \"" + showGPS.ToString() + "\"";
            }
            if (showDate != true)
            {
                json += ",\n\"showDate\": \"" + showDate.ToString() + "\"";
            }
            if (showTime != false)
            {
                json += ",\n\"showTime\": \"" + showTime.ToString() + "\"";
            }
            if (showOnlyYear != false)
            {
                json += ",\n\"showOnlyYear\": \"" + showOnlyYear.ToString() + "\"";
            }
            if (showExif != true)
            {
                json += ",\n\"showExif\": \"" + showExif.ToString() + "\"";
            }
            // The password and init vector are each written as they stand, independently of each
            // other, whenever non-empty.
            if (!string.IsNullOrEmpty(aesPassword))
            {
                json += ",\n\"aesPassword\": \"" + aesPassword + "\"";
            }
            if (!string.IsNullOrEmpty(aesInitVector))
            {
                json += ",\n\"aesInitVector\": \"" + aesInitVector + "\"";
            }
            // All three keys are written if any component is non-zero; x goes to the Latitude key,
            // y to Longitude and z to Altitude, an order a reader of this file depends on.
            if (gpsLongLatAltitude != Vector3.zero)
            {
                json += ",\n\"gpsLatLongAltitudeLatitude\": \"" + gpsLongLatAltitude.x.ToString(CultureInfo.InvariantCulture) + "\"";
                json += ",\n\"gpsLatLongAltitudeLongitude\": \"" + gpsLongLatAltitude.y.ToString(CultureInfo.InvariantCulture) + "\"";
                json += ",\n\"gpsLatLongAltitudeAltitude\": \"" + gpsLongLatAltitude.z.ToString(CultureInfo.InvariantCulture) + "\"";
            }
            if (compassDirection != 0f)
            {
                json += ",\n\"compassDirection\": \"" + compassDirection.ToString(CultureInfo.InvariantCulture) + "\"";
            }
            if (startRotationOffsetFor360 != 0f)
            {
                json += ",\n\"startRotationOffsetFor360\": \"" + startRotationOffsetFor360.ToString(CultureInfo.InvariantCulture) + "\"";
            }
            // The blend keys are independent: blendTime, blendScale and blendOffset are written
            // whenever non-zero, even when blendMode is Disabled.
            if (blendMode != ImageBlueCat.BlendMode.Disabled)
            {
                json += ",\n\"blendMode\": \"" + blendMode.ToString() + "\"";
            }
            if (blendTime != 0f)
            {
                json += ",\n\"blendTime\": \"" + blendTime.ToString(CultureInfo.InvariantCulture) + "\"";
            }
            if (blendScale != 0f)
            {
                json += ",\n\"blendScale\": \"" + blendScale.ToString(CultureInfo.InvariantCulture) + "\"";
            }
            if (blendOffset != 0f)
            {
                json += ",\n\"blendOffset\": \"" + blendOffset.ToString(CultureInfo.InvariantCulture) + "\"";
            }
            if (swapLeftRight != false)
            {
                json += ",\n\"swapLeftRight\": \"" + swapLeftRight.ToString() + "\"";
            }
            if (forceKeepRotationOff != false)
            {
                json += ",\n\"forceKeepRotationOff\": \"" + forceKeepRotationOff.ToString() + "\"";
            }
            if (disableImageSwitchSound != false)
            {
                json += ",\n\"disableImageSwitchSound\": \"" + disableImageSwitchSound.ToString() + "\"";
            }
            if (minimumAgeRequiredToWatch != 0)
            {
                json += ",\n\"minimumAgeRequiredToWatch\": \"" + minimumAgeRequiredToWatch.ToString() + "\"";
            }
            // -1 marks an unset capture-time part; each of the six parts is tested on its own, so
            // 0, such as second 0 or hour 0, is still written.
            if (captureTimeSecond != -1)
            {
                json += ",\n\"captureTimeSecond\": \"" + captureTimeSecond.ToString() + "\"";
            }
            if (captureTimeMinute != -1)
            {
                json += ",\n\"captureTimeMinute\": \"" + captureTimeMinute.ToString() + "\"";
            }
            if (captureTimeHour != -1)
            {
                json += ",\n\"captureTimeHour\": \"" + captureTimeHour.ToString() + "\"";
            }
            if (captureTimeDay != -1)
            {
                json += ",\n\"captureTimeDay\": \"" + captureTimeDay.ToString() + "\"";
            }
            if (captureTimeMonth != -1)
            {
                json += ",\n\"captureTimeMonth\": \"" + captureTimeMonth.ToString() + "\"";
            }
            if (captureTimeYear != -1)
            {
                json += ",\n\"captureTimeYear\": \"" + captureTimeYear.ToString() + "\"";
            }
            // imageName and every jpeg field appear only in the normal variant; in the reduced
            // variant the only extra key in this block is trimFilenameStart.
            if (usingLessPrivilegesFolder == false)
            {
                if (!string.IsNullOrEmpty(imageName))
                {
                    json += ",\n\"imageName\": \"" + imageName + "\"";
                }
                // Zero sizes are omitted; width and height are tested separately, so one can
                // appear without the other.
                if (jpegWidth != 0)
                {
                    json += ",\n\"jpegWidth\": \"" + jpegWidth.ToString() + "\"";
                }
                if (jpegHeight != 0)
                {
                    json += ",\n\"jpegHeight\": \"" + jpegHeight.ToString() + "\"";
                }
                if (jpegOriginalWidth != 0)
                {
                    json += ",\n\"jpegOriginalWidth\": \"" + jpegOriginalWidth.ToString() + "\"";
                }
                if (jpegOriginalHeight != 0)
                {
                    json += ",\n\"jpegOriginalHeight\": \"" + jpegOriginalHeight.ToString() + "\"";
                }
                if (!string.IsNullOrEmpty(jpegCameraMake))
                {
                    json += ",\n\"jpegCameraMake\": \"" + jpegCameraMake + "\"";
                }
                if (!string.IsNullOrEmpty(jpegCameraModel))
                {
                    json += ",\n\"jpegCameraModel\": \"" + jpegCameraModel + "\"";
                }
                if (!string.IsNullOrEmpty(jpegLensModel))
                {
                    json += ",\n\"jpegLensModel\": \"" + jpegLensModel + "\"";
                }
                if (!string.IsNullOrEmpty(jpegExposureTime))
                {
                    json += ",\n\"jpegExposureTime\": \"" + jpegExposureTime + "\"";
                }
                if (!string.IsNullOrEmpty(jpegFNumber))
                {
                    json += ",\n\"jpegFNumber\": \"" + jpegFNumber + "\"";
                }
                if (!string.IsNullOrEmpty(jpegISO))
                {
                    json += ",\n\"jpegISO\": \"" + jpegISO + "\"";
                }
                if (!string.IsNullOrEmpty(jpegFocalLength))
                {
                    json += ",\n\"jpegFocalLength\": \"" + jpegFocalLength + "\"";
                }
                if (!string.IsNullOrEmpty(jpegGPSLatitudeRef))
                {
                    json += ",\n\"jpegGPSLatitudeRef\": \"" + jpegGPSLatitudeRef + "\"";
                }
                if (!string.IsNullOrEmpty(jpegGPSLongitudeRef))
                {
                    json += ",\n\"jpegGPSLongitudeRef\": \"" + jpegGPSLongitudeRef + "\"";
                }
                // These GPS floats use current-culture ToString, unlike gpsLongLatAltitude above,
                // and a coordinate of exactly 0 is omitted.
                if (jpegGPSLatitude != 0f)
                {
                    json += ",\n\"jpegGPSLatitude\": \"" + jpegGPSLatitude.ToString() + "\"";
                }
                if (jpegGPSLongitude != 0f)
                {
                    json += ",\n\"jpegGPSLongitude\": \"" + jpegGPSLongitude.ToString() + "\"";
                }
                if (jpegGPSAltitude != 0f)
                {
                    json += ",\n\"jpegGPSAltitude\": \"" + jpegGPSAltitude.ToString() + "\"";
                }
                if (!string.IsNullOrEmpty(jpegGPSDate))
                {
                    json += ",\n\"jpegGPSDate\": \"" + jpegGPSDate + "\"";
                }
                if (!string.IsNullOrEmpty(jpegGPSTime))
                {
                    json += ",\n\"jpegGPSTime\": \"" + jpegGPSTime + "\"";
                }
                if (jpegFoundXMP != false)
                {
                    json += ",\n\"jpegFoundXMP\": \"" + jpegFoundXMP.ToString() + "\"";
                }
                if (jpegHasGAudio != false)
                {
                    json += ",\n\"jpegHasGAudio\": \"" + jpegHasGAudio.ToString() + "\"";
                }
            }
            else if (trimFilenameStart == true)
            {
                // trimFilenameStart is never written in the normal variant, even when true.
                json += ",\n\"trimFilenameStart\": \"" + trimFilenameStart.ToString() + "\"";
            }
            // From here on, each key is written in both variants.
            if (cinemaWallOffset != 0f)
            {
                json += ",\n\"cinemaWallOffset\": \"" + cinemaWallOffset.ToString(CultureInfo.InvariantCulture) + "\"";
            }
            if (disabledBackgroundForLowFov != false)
            {
                json += ",\n\"disabledBackgroundForLowFov\": \"" + disabledBackgroundForLowFov.ToString() + "\"";
            }
            if (allowMoreAliasing != false)
            {
                json += ",\n\"allowMoreAliasing\": \"" + allowMoreAliasing.ToString() + "\"";
            }
            if (lowerMusicDuringVoiceover != false)
            {
                json += ",\n\"lowerMusicDuringVoiceover\": \"" + lowerMusicDuringVoiceover.ToString() + "\"";
            }
            if (forceHighestResolution != false)
            {
                json += ",\n\"forceHighestResolution\": \"" + forceHighestResolution.ToString() + "\"";
            }
            if (autoSwitchNextCountdownSet != false)
            {
                json += ",\n\"autoSwitchNextCountdownSet\": \"" + autoSwitchNextCountdownSet.ToString() + "\"";
            }
            if (cylinderPanoramaHorizontalDegrees != 0f)
            {
                json += ",\n\"cylinderPanoramaHorizontalDegrees\": \"" + cylinderPanoramaHorizontalDegrees.ToString(CultureInfo.InvariantCulture) + "\"";
            }
            // Rotation 0 is omitted; other values are written as integer strings.
            if (imageRotation != 0)
            {
                json += ",\n\"imageRotation\": \"" + imageRotation.ToString() + "\"";
            }
            // This inner try catches every failure from opening or writing the file. The outer
            // IOException and UnauthorizedAccessException handlers therefore only see exceptions
            // raised while the text is being built.
            try
            {
                // FileMode.Create truncates an existing file or creates a new one, and
                // FileShare.Read lets others read meanwhile. StreamWriter defaults to UTF-8
                // without a byte-order mark, and disposing it flushes the text before the stream
                // closes.
                using (var stream = new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.Read))
                using (var writer = new StreamWriter(stream))
                {
                    writer.Write(json);
                }
            }
            catch (Exception e)
            {
                Debug.Log("ExportItem. WriteToJsonFile " + filePath + ". got exception: " + e.Message);
            }
        }
        catch (IOException e)
        {
            Debug.Log("ExportItem. WriteToJsonFile " + filePath + ". got exception: " + e.Message);
        }
        catch (UnauthorizedAccessException e)
        {
            Debug.Log("ExportItem. WriteToJsonFile " + filePath + " unauthorized access exception: " + e.Message);
        }
        catch (Exception e)
        {
            // Catches anything else thrown while building the text, such as a
            // NullReferenceException from a null field dereferenced above.
            Debug.Log("CreateTimelineThumbnail. Exception when writing to file: " + filePath + ". Double Exception parsing error" + e.Message);
        }
    }

    /// <summary>
    /// Opens Explorer on the folder holding imageURL. It does nothing when imageURL is null or
    /// empty, and only logs when the folder is missing or starting the process fails.
    /// </summary>
    public void OpenImageFolder2()
    {
        if (!string.IsNullOrEmpty(imageURL))
        {
            try
            {
                // Only a local copy is changed, so the imageURL field keeps its value after this
                // method returns.
                string folderURL = imageURL.Replace(" ", "file://");
                // Path.GetDirectoryName splits the trimmed string at its last separator, e.g.
                // "C:\pics\a.jpg" gives "C:\pics".
                string dir = Path.GetDirectoryName(folderURL.Trim());
                string filename = Path.GetFileName(folderURL.Trim());
                // Explorer is started only for an existing directory; quoting the path keeps a
                // folder name with spaces as one argument.
                if (System.IO.Directory.Exists(dir))
                {
                    // Where no explorer.exe can be started, Process.Start throws and the catch
                    // below logs the exception with imageURL.
                    System.Diagnostics.Process.Start("explorer.exe", "\"" + dir + "\"");
                }
                else
                {
                    Debug.Log("ShowFileLocationOrOpenDirectory imageblue cat exception: " + "imageEnvironment ");
                }
            }
            catch (Exception e)
            {
                Debug.Log("SRDebugLogViewer. Exception opening: " + e.ToString() + "outputImagePath " + imageURL);
            }
        }
    }

    /// <summary>
    /// Compares the text with each listed format name using ordinal, case-insensitive matching and
    /// sets the enum member of the same name, e.g. "vr_360_MONO" sets VR_360_mono. Text that
    /// matches no name leaves imageFormat unchanged. A null argument throws, because Equals is
    /// called on it.
    /// </summary>
    public void SetImageFormat(string imageFormatText)
    {
        // Order matters only for readability: every name is distinct, so at most one branch can
        // match.
        if (imageFormatText.Equals("Regular_mono", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.Regular_mono;
        }
        else if (imageFormatText.Equals("VR_180_mono", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.VR_180_mono;
        }
        else if (imageFormatText.Equals("VR_180_mono_fisheye", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.VR_180_mono_fisheye;
        }
        else if (imageFormatText.Equals("VR_180_stereo_left_right", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.VR_180_stereo_left_right;
        }
        else if (imageFormatText.Equals("VR_180_stereo_top_down", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.VR_180_stereo_top_down;
        }
        else if (imageFormatText.Equals("VR_180_stereo_fisheye_left_right", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.VR_180_stereo_fisheye_left_right;
        }
        else if (imageFormatText.Equals("VR_180_stereo_fisheye_top_down", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.VR_180_stereo_fisheye_top_down;
        }
        else if (imageFormatText.Equals("VR_180_stereo_fisheye_INSP_left_right", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.VR_180_stereo_fisheye_INSP_left_right;
        }
        else if (imageFormatText.Equals("VR_180_stereo_VR_DOT_JPG_left_right", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.VR_180_stereo_VR_DOT_JPG_left_right;
        }
        else if (imageFormatText.Equals("VR_180_stereo_fisheye_two_files", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.VR_180_stereo_fisheye_two_files;
        }
        else if (imageFormatText.Equals("VR_360_mono", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.VR_360_mono;
        }
        else if (imageFormatText.Equals("VR_360_mono_cubemap", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.VR_360_mono_cubemap;
        }
        else if (imageFormatText.Equals("VR_360_mono_fisheye_left_right", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.VR_360_mono_fisheye_left_right;
        }
        else if (imageFormatText.Equals("VR_360_mono_fisheye_top_down", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.VR_360_mono_fisheye_top_down;
        }
        else if (imageFormatText.Equals("VR_360_mono_INSP_left_right", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.VR_360_mono_INSP_left_right;
        }
        else if (imageFormatText.Equals("VR_360_stereo_VR_DOT_JPG_left_right", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.VR_360_stereo_VR_DOT_JPG_left_right;
        }
        else if (imageFormatText.Equals("VR_360_mono_fisheye_two_files", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.VR_360_mono_fisheye_two_files;
        }
        else if (imageFormatText.Equals("VR_360_stereo_left_right", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.VR_360_stereo_left_right;
        }
        else if (imageFormatText.Equals("VR_360_stereo_top_down", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.VR_360_stereo_top_down;
        }
        else if (imageFormatText.Equals("VR_360_stereo_cubemap", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.VR_360_stereo_cubemap;
        }
        else if (imageFormatText.Equals("VR_180_stereo_left_right_canon52", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.VR_180_stereo_left_right_canon52;
        }
        else if (imageFormatText.Equals("Regular_3D", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.Regular_3D;
        }
        else if (imageFormatText.Equals("Regular_3D_half", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.Regular_3D_half;
        }
        else if (imageFormatText.Equals("Cylinder_mono", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.Cylinder_mono;
        }
        else if (imageFormatText.Equals("Cylinder_stereo_left_right", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.Cylinder_stereo_left_right;
        }
        else if (imageFormatText.Equals("Cylinder_stereo_left_right_half", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.Cylinder_stereo_left_right_half;
        }
        else if (imageFormatText.Equals("Cylinder_stereo_top_down", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.Cylinder_stereo_top_down;
        }
        else if (imageFormatText.Equals("Cylinder_stereo_top_down_half", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.Cylinder_stereo_top_down_half;
        }
        else if (imageFormatText.Equals("Regular_3D_top_down", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.Regular_3D_top_down;
        }
        else if (imageFormatText.Equals("Regular_3D_top_down_half", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.Regular_3D_top_down_half;
        }
        else if (imageFormatText.Equals("Regular_3D_anaglyph", StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageBlueCat.ImageFormat.Regular_3D_anaglyph;
        }
        else if (imageFormatText.Equals("Unknown", StringComparison.OrdinalIgnoreCase))
        {
            // "Unknown" is the only text that resets the format here; SaveSettingsToFile omits the
            // imageFormat key when the value is Unknown.
            imageFormat = ImageBlueCat.ImageFormat.Unknown;
        }
    }
}
