/*
 * Maps text labels onto the class's imageFormat and imageEnvironment fields, answers layout
 * questions from the current imageFormat, and builds a comma-separated summary from the stored
 * camera EXIF strings. Both setters compare ordinally and case-sensitively. When no label matches,
 * they leave their field unchanged, so the caller keeps the previous value. NeedsStereoSplit and
 * IsLeftRightStereo read only imageFormat, so they reflect whatever the last format setter call
 * chose. ComposeExifSummary only reads the jpeg* fields and returns a new string without storing
 * it.
 */
using System;
using UnityEngine;

public partial class ImageBlueCat : MonoBehaviour
{
    /// <summary>
    /// Each accepted label is the enum member's name spelled exactly, so "regular_mono" or
    /// "Regular_mono " matches nothing and imageFormat keeps its old value. A null argument throws,
    /// because Equals is called on it.
    /// </summary>
    public void SetImageFormatFromText(string iString)
    {
        if (iString.Equals("Regular_mono")) {
            imageFormat = ImageFormat.Regular_mono;
        } else if (iString.Equals("VR_180_mono_fisheye")) {
            imageFormat = ImageFormat.VR_180_mono_fisheye;
        } else if (iString.Equals("VR_180_stereo_fisheye_INSP_left_right")) {
            imageFormat = ImageFormat.VR_180_stereo_fisheye_INSP_left_right;
        } else if (iString.Equals("Regular_3D_top_down_half")) {
            imageFormat = ImageFormat.Regular_3D_top_down_half;
        } else if (iString.Equals("Regular_3D_flat_full")) {
            imageFormat = ImageFormat.Regular_3D_flat_full;
        } else if (iString.Equals("VR_360_mono_fisheye")) {
            imageFormat = ImageFormat.VR_360_mono_fisheye;
        } else if (iString.Equals("VR_360_stereo_fisheye_INSP_4Mono")) {
            imageFormat = ImageFormat.VR_360_stereo_fisheye_INSP_4Mono;
        } else if (iString.Equals("VR_360_mono_fisheye_two_files")) {
            imageFormat = ImageFormat.VR_360_mono_fisheye_two_files;
        } else if (iString.Equals("VR_360_mono_2D_equirectangular")) {
            imageFormat = ImageFormat.VR_360_mono_2D_equirectangular;
        } else if (iString.Equals("VR_360_stereo_fisheye_two_files")) {
            imageFormat = ImageFormat.VR_360_stereo_fisheye_two_files;
        } else if (iString.Equals("Regular_mono_cube_map")) {
            imageFormat = ImageFormat.Regular_mono_cube_map;
        } else if (iString.Equals("VR_180_mono_truncated_equirectangular")) {
            imageFormat = ImageFormat.VR_180_mono_truncated_equirectangular;
        } else if (iString.Equals("VR_180_mono_truncated_fisheye_video")) {
            imageFormat = ImageFormat.VR_180_mono_truncated_fisheye_video;
        } else if (iString.Equals("VR_360_stereo_over_under_equirectangular_top_down")) {
            imageFormat = ImageFormat.VR_360_stereo_over_under_equirectangular_top_down;
        } else if (iString.Equals("VR_360_stereo_over_under_equirectangular_lower_upper")) {
            imageFormat = ImageFormat.VR_360_stereo_over_under_equirectangular_lower_upper;
        } else if (iString.Equals("VR_360_stereo_over_under_equirectangular_left_eye_first")) {
            imageFormat = ImageFormat.VR_360_stereo_over_under_equirectangular_left_eye_first;
        } else if (iString.Equals("VR_180_stereo_fisheye_top_down")) {
            imageFormat = ImageFormat.VR_180_stereo_fisheye_top_down;
        } else if (iString.Equals("VR_360_mono_2D_panoramic")) {
            imageFormat = ImageFormat.VR_360_mono_2D_panoramic;
        } else if (iString.Equals("VR_180_stereo_left_right")) {
            imageFormat = ImageFormat.VR_180_stereo_left_right;
        } else if (iString.Equals("VR_180_stereo_fisheye_left_right")) {
            imageFormat = ImageFormat.VR_180_stereo_fisheye_left_right;
        } else if (iString.Equals("VR_180_stereo_top_down")) {
            imageFormat = ImageFormat.VR_180_stereo_top_down;
        } else if (iString.Equals("Unknown")) {
            imageFormat = ImageFormat.Unknown;
        }
    }

    /// <summary>
    /// Follows the same rule as the format setter: exact, case-sensitive labels, and unmatched text
    /// leaves imageEnvironment as it was.
    /// </summary>
    public void SetSceneKindFromText(string iString)
    {
        if (iString.Equals("Unknown")) {
            imageEnvironment = EnvironmentKind.Unknown;    
        } else if (iString.Equals("Beach")) { // For VR database
            imageEnvironment = EnvironmentKind.Beach;    
        } else if (iString.Equals("Backyard")) { // For VR database
            imageEnvironment = EnvironmentKind.Backyard;    
        } else if (iString.Equals("Forest")) { // For VR database
            imageEnvironment = EnvironmentKind.Forest;    
        } else if (iString.Equals("HotAirBalloonsBirdsEgo")) { // For VR database
            imageEnvironment = EnvironmentKind.HotAirBalloonsBirdsEgo;    
        } else if (iString.Equals("HotAirBalloonsOnlyEgo")) { // For VR database
            imageEnvironment = EnvironmentKind.HotAirBalloonsOnlyEgo;    
        } else if (iString.Equals("VolleyballCourt")) { // For VR database
            imageEnvironment = EnvironmentKind.VolleyballCourt;    
        } else if (iString.Equals("Nadia")) { // For VR database
            imageEnvironment = EnvironmentKind.Sally;    
        } else if (iString.Equals("Party")) { // For VR survey
            imageEnvironment = EnvironmentKind.Party;    
        } else if (iString.Equals("FurnitureDisplayWarehouse")) { // For VR survey
            imageEnvironment = EnvironmentKind.FurnitureDisplayWarehouse;    
        }
    }

    /// <summary>
    /// Only the branches that return false opt a format out. Five formats answer false here, and
    /// every other format, listed or not, reaches the final true. For example, VR_360_mono_fisheye
    /// has no branch and gets true.
    /// </summary>
    public bool NeedsStereoSplit()
    {
        if (imageFormat == ImageFormat.Regular_mono) {
            return false;
        } else if (imageFormat == ImageFormat.VR_360_stereo_fisheye_INSP_4Mono) {
            return true;
        } else if (imageFormat == ImageFormat.VR_360_mono_2D_equirectangular) {
            return false;
        } else if (imageFormat == ImageFormat.VR_180_stereo_fisheye_INSP_left_right) {
            return true;
        } else if (imageFormat == ImageFormat.VR_180_stereo_left_right) {
            return false;
        } else if (imageFormat == ImageFormat.VR_180_mono_fisheye) {
            return true;
        } else if (imageFormat == ImageFormat.VR_180_stereo_fisheye_left_right) {
            return false;
        } else if (imageFormat == ImageFormat.Regular_3D_top_down_half) {
            return false;
        }
        // A new ImageFormat member lands here and is treated as needing a split unless a false
        // branch is added for it.
        return true;
    }

    // Builds a readable summary of the camera exif data of images and videos.
    private string ComposeExifSummary()
    {
        // Each segment below prepends ", " only when something is already in the result. The
        // summary therefore never starts with a separator, and it is empty when every EXIF field
        // is null or empty.
        string iRetVal = string.Empty;

        if (!string.IsNullOrEmpty(jpegCameraMake)) {
            // The make is skipped when the model already contains it, ignoring case. For example,
            // make "Canon" with model "Canon EOS R5" yields "Canon EOS R5" rather than "Canon,
            // Canon EOS R5". A model that is missing keeps the make.
            if (string.IsNullOrEmpty(jpegCameraModel) || !jpegCameraModel.Contains(jpegCameraMake, StringComparison.OrdinalIgnoreCase)) {
                if (iRetVal.Length > 0) {
                    iRetVal = iRetVal + ", ";
                }
                iRetVal = iRetVal + jpegCameraMake;
            }
        }
        if (!string.IsNullOrEmpty(jpegCameraModel)) {
            if (iRetVal.Length > 0) {
                iRetVal = iRetVal + ", ";
            }

            // A model containing this code is shown under a fixed display name instead of the raw
            // model string.
            if (jpegCameraModel.Contains("QG7018")) {
                iRetVal = iRetVal + "QooCam EGO";
            } else {
                iRetVal = iRetVal + jpegCameraModel;
            }
            // The check and replacements run on the whole summary so far, including the make, and
            // they are case-sensitive. Only the lowercase spelling is recapitalized. The two
            // longer phrases must be replaced before the bare prefix, because afterwards they
            // would no longer be lowercase and would not match.
            if (iRetVal.Contains("insta360")) {
                iRetVal = iRetVal.Replace("insta360 one x", "Insta360 ONE X");
                iRetVal = iRetVal.Replace("insta360 evo", "Insta360 EVO");
                iRetVal = iRetVal.Replace("insta360", "Insta360");
            }
        }
        if (!string.IsNullOrEmpty(jpegLensModel)) {
            if (iRetVal.Length > 0) {
                iRetVal = iRetVal + ", ";
            }
            iRetVal = iRetVal + jpegLensModel;
            // The removal applies to the entire summary, not only the lens segment just appended.
            iRetVal = iRetVal.Replace(" DUAL FISHEYE", "");
        }
        if (!string.IsNullOrEmpty(jpegFocalLength)) {
            // A focal length of exactly "0 mm" counts as absent and adds nothing, not even a
            // separator.
            if (!jpegFocalLength.Equals("0 mm")) {
                if (iRetVal.Length > 0) {
                    iRetVal = iRetVal + ", ";
                }
                iRetVal = iRetVal + jpegFocalLength;
            }
        }
        if (!string.IsNullOrEmpty(jpegExposureTime)) {
            if (iRetVal.Length > 0) {
                iRetVal = iRetVal + ", ";
            }

            // Sample jpegExposureTime: 16385/1000000 sec
            // Convert into fraction.
            if (jpegExposureTime.Contains("/") && jpegExposureTime.Contains("1000000 sec", StringComparison.OrdinalIgnoreCase)) {
                int index = jpegExposureTime.IndexOf("/");
                string s1 = jpegExposureTime.Substring(0, index);
                float f1 = 0.0f;
                Parsers.parseFloat(s1, ref f1, "composeStringWithOtherExifData jpegExposureTime");
                float f2 = f1 / 1000000.0f;
                float f3 = 0.0f;  
                // A numerator of 0 leaves f2 at zero, so f3 stays 0 and the text becomes "1/0 sec"
                // rather than a division by zero.
                if (f2 != 0.0f) {
                    f3 = 1.0f / f2;
                }
                // The cast truncates toward zero, so 61.03 becomes 61. Exposures of one second or
                // longer give f3 at or below 1, which prints as "1/1 sec" or "1/0 sec".
                iRetVal = iRetVal + "1/" + ((int)f3).ToString() + " sec";
            } else {
                iRetVal = iRetVal + jpegExposureTime;
            }
        }
        if (!string.IsNullOrEmpty(jpegFNumber)) {
            if (iRetVal.Length > 0) {
                iRetVal = iRetVal + ", ";
            }
            iRetVal = iRetVal + jpegFNumber;
        }
        if (!string.IsNullOrEmpty(jpegISO)) {
            if (iRetVal.Length > 0) {
                iRetVal = iRetVal + ", ";
            }
            // ISO is the only field that gets a label prefix; the other values are appended as
            // stored.
            iRetVal = iRetVal + "ISO " + jpegISO;
        }

        return iRetVal;
    }

    /// <summary>
    /// Only VR_180_stereo_left_right and VR_180_stereo_fisheye_INSP_left_right return true. Every
    /// other format, including unlisted ones, ends at false. The answer comes from these explicit
    /// branches, not from the format's name, so VR_180_stereo_fisheye_left_right answers false.
    /// </summary>
    public bool IsLeftRightStereo()
    {
        if (imageFormat == ImageFormat.Regular_mono) {
            return false;
        } else if (imageFormat == ImageFormat.VR_360_mono_fisheye_two_files) {
            return false;
        } else if (imageFormat == ImageFormat.VR_360_mono_fisheye) {
            return false;
        } else if (imageFormat == ImageFormat.Unknown) {
            return false;
        } else if (imageFormat == ImageFormat.VR_180_stereo_fisheye_left_right) {
            return false;
        } else if (imageFormat == ImageFormat.VR_180_stereo_fisheye_top_down) {
            return false;
        } else if (imageFormat == ImageFormat.VR_180_stereo_left_right) {
            return true;
        } else if (imageFormat == ImageFormat.VR_180_stereo_top_down) {
            return false;
        } else if (imageFormat == ImageFormat.VR_180_stereo_fisheye_INSP_left_right) {
            return true;
        } else if (imageFormat == ImageFormat.Regular_3D_flat_full) {
            return false;
        }
        return false;
    }
}
