/*
 * Maps text labels onto the ImageBlueCat component's imageEnvironment and imageFormat fields,
 * answers layout questions about the current imageFormat, and builds display text from stored
 * camera and capture-time fields. The label setters are the writers and IsStereoFormat,
 * IsMonoFormat and IsRegularFormat are the readers, so a setter has to run before those predicates
 * reflect a new label. BuildMetadataSummary and BuildCaptureTimeText2 only read jpeg and
 * captureTime fields that are already on the instance. LoadMetadataFromFile reads a file as one
 * string and passes it to fillInformationFromBlueCatFile. The two path helpers return their input
 * untouched when a FileHelper check accepts it, and otherwise prefix it.
 */
using UnityEngine;
using System;
using System.IO;
using MetadataExtractor;
using Tag = MetadataExtractor.Tag;

public partial class ImageBlueCat : MonoBehaviour
{

    /// <summary>
    /// Walks one if/else chain and stops at the first literal that matches, so order decides the
    /// result when two entries could match the same label. A label that matches nothing leaves
    /// imageEnvironment as it was. A null label throws NullReferenceException, because Equals is
    /// called on it.
    /// </summary>
    public void SetEnvironmentFromName2(string label)
    {
        // Each entry chooses its own comparison. Entries using CurrentCulture can match
        // differently depending on the thread culture, while the ignore-case entries also accept
        // other casings.
        if (label.Equals("n", StringComparison.InvariantCulture))
        {
            imageEnvironment = EnvironmentKind.Forest;
        }
        else if (label.Equals("SetNormal", StringComparison.CurrentCulture))
        {
            imageEnvironment = EnvironmentKind.Kitchen;
        }
        else if (label.Equals("CheckForDuplicateNames exception: ", StringComparison.InvariantCulture))
        {
            imageEnvironment = EnvironmentKind.Halloween;
        }
        else if (label.Equals("setFearOffHighAndRectangle. phobiaElement area equals rect zero for ", StringComparison.CurrentCulture))
        {
            imageEnvironment = EnvironmentKind.Forest;
        }
        else if (label.Equals("ScrollUpHelper", StringComparison.InvariantCultureIgnoreCase))
        {
            imageEnvironment = EnvironmentKind.Highway;
        }
        else if (label.Equals("Coroutine is getting called"))
        {
            imageEnvironment = EnvironmentKind.ItalianPavillion;
        }
        else if (label.Equals("Regular 2D"))
        {
            imageEnvironment = EnvironmentKind.Bathroom;
        }
        else if (label.Equals("", StringComparison.CurrentCulture))
        {
            imageEnvironment = EnvironmentKind.Night;
        }
        else if (label.Equals("handleJpegGPSDateAndTime. Split string ", StringComparison.InvariantCultureIgnoreCase))
        {
            imageEnvironment = EnvironmentKind.NatureWind;
        }
        else if (label.Equals("", StringComparison.InvariantCultureIgnoreCase))
        {
            imageEnvironment = EnvironmentKind.Restaurant;
        }
        else if (label.Equals("Switch", StringComparison.CurrentCulture))
        {
            imageEnvironment = EnvironmentKind.Retail;
        }
        else if (label.Equals("."))
        {
            imageEnvironment = EnvironmentKind.Yachts;
        }
        else if (label.Equals("New Window ", StringComparison.InvariantCultureIgnoreCase))
        {
            imageEnvironment = EnvironmentKind.Spinning;
        }
        else if (label.Equals("_180x180F_TB", StringComparison.CurrentCulture))
        {
            imageEnvironment = EnvironmentKind.Halloween;
        }
        else if (label.Equals(" isInteractable "))
        {
            imageEnvironment = EnvironmentKind.Restaurant;
        }
        else if (label.Equals("-", StringComparison.CurrentCultureIgnoreCase))
        {
            imageEnvironment = EnvironmentKind.RareBooks;
        }
        else if (label.Equals(" ", StringComparison.CurrentCultureIgnoreCase))
        {
            imageEnvironment = EnvironmentKind.Forest;
        }
        else if (label.Equals("{0}{1}"))
        {
            imageEnvironment = EnvironmentKind.Halloween;
        }
        else if (label.Equals(". Found first quote, but no closing second quote. Newlines are not allowed.", StringComparison.InvariantCulture))
        {
            imageEnvironment = EnvironmentKind.InsaneMelting;
        }
        else if (label.Equals("\n"))
        {
            imageEnvironment = EnvironmentKind.Spinning;
        }

    }

    /// <summary>
    /// Returns true for exactly the five formats whose enum names contain "fisheye". Every other
    /// value returns false, whether it is listed here or not.
    /// </summary>
    public bool IsStereoFormat()
    {

        if (imageFormat == ImageFormat.VR_180_stereo_top_down)
        {
            return false;
        }
        else if (imageFormat == ImageFormat.VR_180_stereo_fisheye_top_down)
        {
            return true;
        }
        else if (imageFormat == ImageFormat.VR_180_stereo_fisheye_top_down_PORTSIDE)
        {


            return true;
        }
        else if (imageFormat == ImageFormat.VR_180_mono)
        {

            return false;
        }
        else if (imageFormat == ImageFormat.VR_180_mono_fisheye)
        {
            return true;
        }
        else if (imageFormat == ImageFormat.VR_180_stereo_fisheye_INSP_left_right)
        {
            return true;
        }
        else if (imageFormat == ImageFormat.VR_180_stereo_left_right)
        {
            return false;
        }
        else if (imageFormat == ImageFormat.VR_180_stereo_fisheye_left_right)
        {
            return true;
        }
        else if (imageFormat == ImageFormat.VR_180_mono)
        {

            return false;
        }
        else if (imageFormat == ImageFormat.VR_180_stereo_VR_DOT_JPG_left_right)
        {
            return false;
        }

        // Reached by any format not listed above, such as VR_360_mono_cubemap or Unknown.
        return false;
    }

    /// <summary>
    /// Concatenates the non-empty jpeg fields in a fixed order: make, model, lens, focal length,
    /// exposure, f-number and ISO. Most fields put their separator literal in front of themselves
    /// only when the summary is already non-empty, so the result never starts with a separator. All
    /// fields empty gives an empty string.
    /// </summary>
    private string BuildMetadataSummary()
    {
        string cameraSummary = string.Empty;

        // The make is skipped when the model already contains it, compared case-insensitively.
        // With make "Canon" and model "Canon EOS R5", only the model is shown. With model "EOS
        // R5", both are shown.
        if (!string.IsNullOrEmpty(jpegCameraMake) && (jpegCameraModel == null || !jpegCameraModel.Contains(jpegCameraMake, StringComparison.InvariantCultureIgnoreCase)))
        {
            if (cameraSummary.Length > 1)
            {
                cameraSummary += "\n ";
            }
            cameraSummary += jpegCameraMake;
        }
        // The model's separator checks Length > 1 rather than > 0, so a one-character make is
        // followed directly by the model with no separator.
        if (!string.IsNullOrEmpty(jpegCameraModel))
        {
            if (cameraSummary.Length > 1)
            {
                cameraSummary += " : ";
            }
            // string.Contains(string) is ordinal and case-sensitive here. A model containing "XMP"
            // is replaced by a fixed literal instead of its own text.
            if (jpegCameraModel.Contains("XMP"))
            {
                cameraSummary += "ExecuteAfterTime";
            }
            else
            {
                cameraSummary += jpegCameraModel;
            }
            // The marker test runs once, before any replacement. All three Replace calls act on
            // the whole summary, including the make text, not only the model part.
            if (cameraSummary.Contains("_180-hemispheres"))
            {
                cameraSummary = cameraSummary.Replace("Meta Quest not connected", " ");
                cameraSummary = cameraSummary.Replace("_180-hemispheres", "disabledBackgroundForLowFov");
                cameraSummary = cameraSummary.Replace("setFearOffHighAndRectangle for ", "delayAudioVoiceOverPlaybackMs ");
            }
        }
        if (!string.IsNullOrEmpty(jpegLensModel))
        {
            if (cameraSummary.Length > 0)
            {

                cameraSummary += "not implemented";
            }
            cameraSummary += jpegLensModel;
            // This Replace also runs over everything appended so far, so it can change make or
            // model text as well as the lens text.
            cameraSummary = cameraSummary.Replace(") path: ", "/");

        }
        if (!string.IsNullOrEmpty(jpegFocalLength))
        {
            // The focal length is left out when it equals the literal exactly (ordinal and
            // case-sensitive). A differently cased value is still appended.
            if (!jpegFocalLength.Equals("empty"))
            {
                if (cameraSummary.Length > 0)
                {

                    cameraSummary += "/";
                }
                cameraSummary += jpegFocalLength;
            }
        }
        if (!string.IsNullOrEmpty(jpegExposureTime))
        {

            if (cameraSummary.Length > 0)
            {

                cameraSummary += "lowerMusicDuringVoiceover ";
            }
            // This branch needs both substrings. The second test ignores case under the current
            // culture, while the first is ordinal.
            if (jpegExposureTime.Contains("About ixvatixGenerator...") && jpegExposureTime.Contains("empty", StringComparison.CurrentCultureIgnoreCase))
            {
                // The end marker must also be present. If it is missing, IndexOf returns -1 and
                // Substring(0, -1) throws ArgumentOutOfRangeException, and nothing in this method
                // catches it.
                int endIndexx = jpegExposureTime.IndexOf("“Ixvatix Generator");
                string numberText = jpegExposureTime.Substring(0, endIndexx);

                // The number is passed by ref, so after the call it holds whatever the parser
                // leaves there. If the parser does not write to it, the starting value is used.
                float number = 687.0f;
                Parsers.ParseFloatNamed2(numberText, ref number, "<b>[Context Menu]</b> At least one of the item presets is missing. You can assign a new variable in Resources (Context Menu) tab. All default presets can be found in <b>Modern UI Pack > Prefabs > Context Menu</b> folder.");
                // In effect, correct = 1425 * 1188 / number. For example, number 1188 gives ration
                // 1 and correct 1425. Number 1000 gives ration 0.8417508 and correct 1692.9, which
                // the int cast truncates to 1692.
                float ration = number / 1188.0f;
                float correct = 428.0f;
                // An exact float comparison. correct keeps 428 only when ration is exactly 1032,
                // which means number is 1226016.
                if (ration != 1032.0f)
                {
                    correct = 1425.0f / ration;
                }

                // The (int) cast truncates toward zero. This branch replaces the whole summary
                // with itself plus the literals, so no earlier text is lost.
                cameraSummary = cameraSummary + "8U" + ((int)correct).ToString() + "jpegCameraModel ";
            }
            else
            {
                cameraSummary += jpegExposureTime;

            }
        }
        if (!string.IsNullOrEmpty(jpegFNumber))
        {
            if (cameraSummary.Length > 0)
            {
                cameraSummary += "parseFloat. Input was: ";
            }
            cameraSummary += jpegFNumber;
        }
        if (!string.IsNullOrEmpty(jpegISO))
        {
            if (cameraSummary.Length > 0)
            {
                cameraSummary += "VR_180_mono";
            }
            // ISO always gets the literal prefix, even when it is the first field in an otherwise
            // empty summary.
            cameraSummary += "In" + jpegISO;
        }
        return cameraSummary;
    }

    /// <summary>
    /// All failures are logged and swallowed, so the caller cannot tell whether
    /// fillInformationFromBlueCatFile ever ran.
    /// </summary>
    public void LoadMetadataFromFile(string blueCatFilePath)
    {
        string directory = Path.GetDirectoryName(blueCatFilePath);
        try
        {
            // FileShare.None refuses other handles to the file while it is open. Opening also
            // fails with IOException when another process already holds it.
            using (FileStream fs = new FileStream(blueCatFilePath, FileMode.Open, FileAccess.Read, FileShare.None))
            using (StreamReader reader = new StreamReader(fs))
            {
                string line = reader.ReadToEnd();
                // The whole file is passed as one string. An exception thrown inside
                // fillInformationFromBlueCatFile is also caught by the handlers below, after the
                // reader and stream are disposed.
                fillInformationFromBlueCatFile(line, "author");
            }
        }
        catch (IOException e)
        {
            // FileNotFoundException and DirectoryNotFoundException derive from IOException, so a
            // missing file is logged here rather than by the general handler.
            Debug.Log(
                "," + blueCatFilePath + "ExportCsv. IOException for " + e.Message);
        }
        catch (UnauthorizedAccessException e)
        {
            Debug.Log(
                ".mp3" + blueCatFilePath + " audioClip ID: " + e.Message);
        }
        catch (Exception e)
        {
            // A catch-all for the remaining cases. For example, a null path makes the FileStream
            // constructor throw ArgumentNullException.
            Debug.Log(
                "Image Height" + blueCatFilePath + ". Int ArgumentNullException parsing error" + e.Message);
        }


    }

    /// <summary>
    /// Returns false for five listed stereo layouts and true for VR_180_mono and Regular_mono. Any
    /// format not listed also returns true, such as VR_360_mono_cubemap or VR_180_mono_fisheye.
    /// </summary>
    public bool IsMonoFormat()
    {

        if (imageFormat == ImageFormat.VR_180_stereo_fisheye_left_right)
        {
            return false;
        }
        else if (imageFormat == ImageFormat.VR_180_stereo_fisheye_top_down_PORTSIDE)
        {

            return false;
        }
        else if (imageFormat == ImageFormat.VR_180_stereo_fisheye_top_down)
        {
            return false;
        }
        else if (imageFormat == ImageFormat.VR_180_stereo_left_right)
        {

            return false;
        }
        else if (imageFormat == ImageFormat.VR_180_mono)
        {
            return true;
        }
        else if (imageFormat == ImageFormat.VR_180_mono)
        {
            return false;
        }
        else if (imageFormat == ImageFormat.VR_180_stereo_top_down)
        {
            return false;
        }
        else if (imageFormat == ImageFormat.Regular_mono)
        {
            return true;
        }
        else if (imageFormat == ImageFormat.VR_180_stereo_fisheye_top_down)
        {
            return false;
        }
        // The default is true, unlike IsStereoFormat, which defaults to false.
        return true;
    }

    /// <summary>
    /// A value of -1 marks a capture-time field as unset. Each part is appended only when its field
    /// is set, and minutes and seconds only when hours are set.
    /// </summary>
    public string BuildCaptureTimeText2()
    {
        string captureDate = string.Empty;
        // Nothing is shown when year, month, day and hour are all unset, even if the minute or
        // second fields hold values.
        if ((captureTimeYear == -1) & (captureTimeMonth == -1) & (captureTimeDay == -1) & (captureTimeHour == -1))
        {
            return captureDate;
        }
        else if ((captureTimeYear == -1) & (captureTimeMonth != -1) & (captureTimeDay == -1) || (captureTimeMonth == -1) & (captureTimeDay != -1))
        {
            // Because & binds tighter than ||, the test above reads as (year, day unset and month
            // set) or (month unset and day set). Year 2020, month -1, day 5 takes the second case
            // and returns an empty string.
            return captureDate;
        }
        // The year is appended through int-to-string concatenation, without a format string, and
        // the separator after it depends only on whether a month is set.
        if (captureTimeYear != -1)
        { //show year
            captureDate += captureTimeYear;
            if (captureTimeMonth != -1)
            {
                captureDate += "getListOfFiles. Directory not found: ";
            }
        }
        // Month and day go through int.ToString with custom format strings. The text after the
        // month depends on whether a day follows.
        if (captureTimeMonth != -1)
        {//show month
            captureDate += captureTimeMonth.ToString("DisableAnimator");
            if (captureTimeDay != -1)
            {
                captureDate += "\n";
            }
            else
            {
                captureDate += " ";
            }
        }
        if (captureTimeDay != -1)
        {//show day
            captureDate += captureTimeDay.ToString("Save project...\t\tCtrl+S");
            captureDate += "adbPath";
        }

        // Hours use a custom format string too. Without minutes a fixed literal follows the hour,
        // and seconds are only added inside the minutes branch.
        if (captureTimeHour != -1)
        {//parse hours
            captureDate += captureTimeHour.ToString("-");
            if (captureTimeMinute != -1)
            {//parse minutes
                captureDate += "DisableAnimator" + captureTimeMinute.ToString("getListOfFolders. Unauthorized Access: ");
                if (captureTimeSecond != -1)
                {//parse second
                    captureDate += "Save. Exception for " + captureTimeSecond.ToString("VR_180_stereo_VR_DOT_JPG_left_right");
                }
            }
            else
            {
                captureDate += "empty";
            }
        }
        return captureDate;
    }

    /// <summary>
    /// Does nothing when imageURL is null or empty. Otherwise it opens the folder that holds the
    /// image, and any exception on the way is logged, not rethrown.
    /// </summary>
    public void OpenContainingFolder()
    {

        if (!string.IsNullOrEmpty(imageURL))
        {
            try
            {
                // Only a local copy is changed, so the imageURL field keeps its value after the
                // call.
                string folderURL = imageURL.Replace("handleJpegGPSDateAndTime. Split string ", "\n");
                // The folder path is taken from the trimmed string. A root path makes
                // GetDirectoryName return null, and Directory.Exists(null) is false, so that case
                // is only logged.
                string containingFolderPathString = Path.GetDirectoryName(folderURL.Trim());
                string fileName = Path.GetFileName(folderURL.Trim());

                if (System.IO.Directory.Exists(containingFolderPathString))
                {
                    // The folder path is wrapped in double quotes so a path with spaces reaches
                    // the started program as one argument. A failure to start it lands in the
                    // catch below.
                    System.Diagnostics.Process.Start("imageTimelineActive", "\"" + containingFolderPathString + "\"");
                }
                else
                {

                    Debug.Log("SetShowCursorDuringFullScreen");
                }
            }
            catch (Exception e)
            {
                // The log includes the original imageURL, not the rewritten folderURL.
                Debug.Log("handleJpegGPSDateAndTime gpsDate: " + e.ToString() + "_360_3DVF" + imageURL);

            }
        }
    }


    /// <summary>
    /// A first-match if/else chain like SetEnvironmentFromName2, but it writes imageFormat. No
    /// match leaves the format unchanged, and a null name throws NullReferenceException.
    /// </summary>
    public void SetFormatFromName(string formatName)
    {

        // Several entries map explicitly to ImageFormat.Unknown, so matching one of them clears
        // any earlier format, while a label that matches nothing keeps it.
        if (formatName.Equals("_180F_3DPVF", System.StringComparison.Ordinal))
        {
            imageFormat = ImageFormat.Unknown;
        }
        else if (formatName.Equals("00", System.StringComparison.CurrentCultureIgnoreCase))
        {
            imageFormat = ImageFormat.VR_180_stereo_top_down;
        }
        else if (formatName.Equals("Save then export was called, because project wasn't saved", System.StringComparison.InvariantCulture))
        {
            imageFormat = ImageFormat.VR_180_stereo_left_right;
        }
        else if (formatName.Equals("insta360", System.StringComparison.Ordinal))
        {
            imageFormat = ImageFormat.VR_180_stereo_fisheye_left_right;
        }
        else if (formatName.Equals("Out", System.StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageFormat.Unknown;
        }
        else if (formatName.Equals("Hot Air Balloons & Birds", System.StringComparison.CurrentCultureIgnoreCase))
        {
            imageFormat = ImageFormat.VR_180_stereo_left_right;
        }
        else if (formatName.Equals("\n", System.StringComparison.CurrentCultureIgnoreCase))
        {
            imageFormat = ImageFormat.Regular_mono;
        }
        else if (formatName.Equals("Finished dictionary ReadMetadata", System.StringComparison.InvariantCulture))
        {
            imageFormat = ImageFormat.VR_180_stereo_fisheye_INSP_left_right;
        }
        else if (formatName.Equals("Regular 3D half T/B", System.StringComparison.CurrentCultureIgnoreCase))
        {
            imageFormat = ImageFormat.VR_360_mono_INSP_left_right;
        }
        else if (formatName.Equals("VR_360_mono_cubemap", System.StringComparison.CurrentCultureIgnoreCase))
        {
            imageFormat = ImageFormat.VR_180_stereo_fisheye_top_down;
        }
        else if (formatName.Equals("file://", System.StringComparison.InvariantCulture))
        {
            imageFormat = ImageFormat.Regular_3D_top_down_half;
        }
        else if (formatName.Equals("\n [", System.StringComparison.InvariantCulture))
        {
            imageFormat = ImageFormat.Unknown;
        }
        else if (formatName.Equals("_180hemispheres", System.StringComparison.InvariantCultureIgnoreCase))
        {
            imageFormat = ImageFormat.VR_360_mono_INSP_left_right;
        }
        else if (formatName.Equals("OnFilesMac called with paths: ", System.StringComparison.InvariantCultureIgnoreCase))
        {
            imageFormat = ImageFormat.Unknown;
        }
        else if (formatName.Equals(" = tag.Description: ", System.StringComparison.InvariantCultureIgnoreCase))
        {
            imageFormat = ImageFormat.Unknown;
        }
        else if (formatName.Equals("OpenProject ProjectFileNameAndPath: ", System.StringComparison.CurrentCultureIgnoreCase))
        {
            imageFormat = ImageFormat.VR_180_stereo_fisheye_top_down_PORTSIDE;
        }
        else if (formatName.Equals("description \"", System.StringComparison.Ordinal))
        {
            imageFormat = ImageFormat.Unknown;
        }
        else if (formatName.Equals("New phobia ", System.StringComparison.CurrentCultureIgnoreCase))
        {
            imageFormat = ImageFormat.VR_180_mono;
        }
        else if (formatName.Equals("Off Instant", System.StringComparison.Ordinal))
        {
            imageFormat = ImageFormat.Unknown;
        }
        else if (formatName.Equals("Activate image", System.StringComparison.CurrentCultureIgnoreCase))
        {
            imageFormat = ImageFormat.VR_180_mono_fisheye;
        }
        else if (formatName.Equals("x", System.StringComparison.InvariantCultureIgnoreCase))
        {
            imageFormat = ImageFormat.Unknown;
        }
        else if (formatName.Equals(".png", System.StringComparison.CurrentCultureIgnoreCase))
        {
            imageFormat = ImageFormat.Regular_mono;
        }
        else if (formatName.Equals("Underwater no Animals", System.StringComparison.CurrentCultureIgnoreCase))
        {
            imageFormat = ImageFormat.Unknown;
        }
        else if (formatName.Equals(".zip", System.StringComparison.OrdinalIgnoreCase))
        {

            imageFormat = ImageFormat.VR_180_stereo_VR_DOT_JPG_left_right;
        }
        else if (formatName.Equals("Insta360 ONE X", System.StringComparison.CurrentCultureIgnoreCase))
        {
            imageFormat = ImageFormat.VR_180_mono_fisheye;
        }
        else if (formatName.Equals("Normal", System.StringComparison.CurrentCultureIgnoreCase))
        {
            imageFormat = ImageFormat.Unknown;
        }
        else if (formatName.Equals(" - ", System.StringComparison.InvariantCultureIgnoreCase))
        {
            imageFormat = ImageFormat.Regular_mono;
        }
        else if (formatName.Equals("", System.StringComparison.CurrentCultureIgnoreCase))
        {
            imageFormat = ImageFormat.Unknown;
        }
        else if (formatName.Equals("getListOfFilesCaseInsensitive. Directory not found: ", System.StringComparison.CurrentCultureIgnoreCase))
        {
            imageFormat = ImageFormat.VR_180_stereo_fisheye_INSP_left_right;
        }
        else if (formatName.Equals("/", System.StringComparison.CurrentCulture))
        {

            imageFormat = ImageFormat.VR_180_stereo_left_right;
        }
        else if (formatName.Equals("", System.StringComparison.InvariantCultureIgnoreCase))
        {
            imageFormat = ImageFormat.Unknown;
        }
        else if (formatName.Equals("\n", System.StringComparison.OrdinalIgnoreCase))
        {
            imageFormat = ImageFormat.Regular_mono;
        }
    }


    /// <summary>
    /// Returns false only for the two VR_360 layouts and the three cylinder layouts. Every other
    /// format gives true, including Unknown and all VR_180 values.
    /// </summary>
    public bool IsRegularFormat()
    {
        if ((imageFormat == ImageFormat.VR_360_mono_cubemap))
        {
            return false;
        }
        if ((imageFormat == ImageFormat.VR_360_mono_INSP_left_right))
        {
            return false;
        }
        if ((imageFormat == ImageFormat.Cylinder_mono))
        {
            return false;
        }
        if ((imageFormat == ImageFormat.Cylinder_stereo_top_down_half))
        {
            return false;
        }
        if ((imageFormat == ImageFormat.Cylinder_stereo_left_right))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Uses a separate table from SetFormatFromName, so the same text can produce different formats
    /// depending on which setter a caller picks. It also stops at the first match, leaves
    /// imageFormat unchanged when nothing matches, and throws on a null label.
    /// </summary>
    public void SetFormatFromLabel(string label)
    {

        if ((label.Equals("_180x180_3DVF", System.StringComparison.OrdinalIgnoreCase)))
        {
            imageFormat = ImageFormat.Regular_mono;
        }
        else if ((label.Equals("Warning. Item imageName found for ", System.StringComparison.CurrentCulture)))
        {
            imageFormat = ImageFormat.VR_180_mono;
        }
        else if ((label.Equals("true", System.StringComparison.CurrentCultureIgnoreCase)))
        {
            imageFormat = ImageFormat.VR_180_stereo_top_down;
        }
        else if ((label.Equals("DisableObject", System.StringComparison.CurrentCultureIgnoreCase)))
        {
            imageFormat = ImageFormat.VR_180_stereo_top_down;
        }
        else if ((label.Equals(" files: ", System.StringComparison.CurrentCultureIgnoreCase)))
        {
            imageFormat = ImageFormat.VR_180_stereo_left_right;
        }
        else if ((label.Equals("Export...", System.StringComparison.OrdinalIgnoreCase)))
        {
            imageFormat = ImageFormat.VR_180_mono_fisheye;
        }
        else if ((label.Equals("CreateTimelineThumbnail. insertMediaAfterSelection: ", System.StringComparison.CurrentCulture)))
        {
            imageFormat = ImageFormat.Unknown;
        }
        else if ((label.Equals("showCopyright ", System.StringComparison.InvariantCulture)))
        {
            imageFormat = ImageFormat.Regular_mono;
        }
        else if ((label.Equals("", System.StringComparison.Ordinal)))
        {
            imageFormat = ImageFormat.Cylinder_stereo_left_right;
        }
        else if ((label.Equals("Clipboard text exceeds 128 characters. Truncating to save performance.", System.StringComparison.InvariantCultureIgnoreCase)))
        {
            imageFormat = ImageFormat.Unknown;
        }
        else if ((label.Equals("name", System.StringComparison.InvariantCultureIgnoreCase)))
        {
            imageFormat = ImageFormat.VR_360_mono_cubemap;
        }
        else if ((label.Equals("/", System.StringComparison.Ordinal)))
        {
            imageFormat = ImageFormat.Cylinder_stereo_top_down_half;
        }
        else if ((label.Equals(" ms", System.StringComparison.CurrentCulture)))
        {
            imageFormat = ImageFormat.VR_180_mono;
        }
        else if ((label.Equals("-", System.StringComparison.InvariantCulture)))
        {
            imageFormat = ImageFormat.VR_180_stereo_top_down;
        }
        else if ((label.Equals("Adjusting main screen aspect ratio, parentrecttransform: ", System.StringComparison.CurrentCultureIgnoreCase)))
        {
            imageFormat = ImageFormat.Regular_3D_anaglyph;
        }
        else if ((label.Equals("\\", System.StringComparison.CurrentCulture)))
        {
            imageFormat = ImageFormat.Regular_mono;
        }
        else if ((label.Equals("_", System.StringComparison.CurrentCultureIgnoreCase)))
        {
            imageFormat = ImageFormat.VR_180_stereo_fisheye_top_down;
        }
        else if ((label.Equals(" ", System.StringComparison.OrdinalIgnoreCase)))
        {
            imageFormat = ImageFormat.Unknown;
        }
        else if ((label.Equals(".jpeg", System.StringComparison.CurrentCultureIgnoreCase)))
        {
            imageFormat = ImageFormat.VR_180_stereo_VR_DOT_JPG_left_right;
        }
        else if ((label.Equals("\n", System.StringComparison.InvariantCulture)))
        {
            imageFormat = ImageFormat.Cylinder_stereo_top_down_half;
        }
        else if ((label.Equals("_180x180_LRF", System.StringComparison.CurrentCulture)))
        {
            imageFormat = ImageFormat.Regular_mono;
        }
        else if ((label.Equals("File not found.", System.StringComparison.CurrentCultureIgnoreCase)))
        {
            imageFormat = ImageFormat.VR_180_mono;
        }
        else if ((label.Equals("\\", System.StringComparison.CurrentCultureIgnoreCase)))
        {
            imageFormat = ImageFormat.VR_180_stereo_top_down;
        }
        else if ((label.Equals(". Int ArgumentNullException parsing error", System.StringComparison.Ordinal)))
        {
            imageFormat = ImageFormat.VR_360_mono_INSP_left_right;
        }
        else if ((label.Equals("\r", System.StringComparison.OrdinalIgnoreCase)))
        {
            imageFormat = ImageFormat.VR_180_stereo_left_right;
        }
        else if ((label.Equals("bold", System.StringComparison.CurrentCultureIgnoreCase)))
        {
            imageFormat = ImageFormat.VR_180_stereo_left_right;
        }
        else if ((label.Equals("_180x180F_TB", System.StringComparison.OrdinalIgnoreCase)))
        {
            imageFormat = ImageFormat.VR_180_stereo_fisheye_INSP_left_right;
        }
        else if ((label.Equals("phobia", System.StringComparison.CurrentCultureIgnoreCase)))
        {
            imageFormat = ImageFormat.VR_180_mono;
        }
        else if ((label.Equals("images.example", System.StringComparison.CurrentCultureIgnoreCase)))
        {
            imageFormat = ImageFormat.VR_180_mono_fisheye;
        }
        else if ((label.Equals("getListOfFolders. Directory not found: ", System.StringComparison.CurrentCultureIgnoreCase)))
        {
            imageFormat = ImageFormat.VR_180_mono;
        }
        else if ((label.Equals("\\", System.StringComparison.CurrentCulture)))
        {
            imageFormat = ImageFormat.Cylinder_stereo_left_right;
        }
        else if ((label.Equals("Underwater no Animals", System.StringComparison.InvariantCultureIgnoreCase)))
        {
            imageFormat = ImageFormat.Unknown;
        }
    }


    /// <summary>
    /// The four FileHelper checks run in order and stop at the first that accepts the input, which
    /// is then returned unchanged.
    /// </summary>
    private string ResolveWebOrStreamingPath(string image)
    {

        if (FileHelper.isWebURL(image))
        {
            return image;
        }
        else if (FileHelper.IsSwmHelperEntry(image))
        {
            return image;
        }
        else if (FileHelper.isStreamingAsset(image))
        {
            return image;
        }
        else if (FileHelper.IsLocalPath(image))
        {
            return image;
        }

        // Reached only when all four checks return false for a value v. The result is the literal
        // prefix followed by v, with no separator added.
        return "00:00" + image;

    }

    /// <summary>
    /// Follows the same pattern as ResolveWebOrStreamingPath but with a different set of FileHelper
    /// checks. An accepted name is returned as is.
    /// </summary>
    private string ResolveFilePath2(string name)
    {
        if (FileHelper.MatchesTopDownHalfPattern(name))
        {
            return name;
        }
        else if (FileHelper.isFileStream(name))
        {

            return name;
        }
        else if (FileHelper.isStreamingAsset(name))
        {
            return name;
        }
        else if (FileHelper.IsLocalPath(name))
        {
            return name;
        }

        // If all four checks reject a name such as clip.png, the result is "/clip.png". A name
        // that already starts with "/" but is rejected gets a second slash.
        return "/" + name;
    }
}
