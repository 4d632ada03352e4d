/*
 * Derives related file paths and URLs from an image path by plain string manipulation: a "_map"
 * companion, thumbnail paths inside "thumb/" or "thumbMedium/" subfolders, extension swaps, the
 * directory part and the bare file name. Every method is static and stands alone, keyed on the
 * last '/' or '.' in the input. Several return an empty string when that character is missing,
 * logging to the Unity console unless debugOutput is false.
 */
using System;
using UnityEngine;
using System.IO;
using System.Linq;

public class AlbumCommon : MonoBehaviour
{
    public static string createURLforMapProvided(string path)
    {
        var extension = Path.GetExtension(path);
        var lastDotIndex = path.LastIndexOf('.');
        // No dot, or a dot only at index 0, yields "". Otherwise "img/photo.png" becomes
        // "img/photo_map.png".
        if (lastDotIndex <= 0)
            return "";

        return path.Substring(0, lastDotIndex) + "_map" + extension;
    }
    public static string createStringToThumbnail(string path, bool debugOutput = true)
    {
        // Backslashes are turned into forward slashes first so that Windows paths still have a '/'
        // to find.
        path = path.Replace('\\', '/');
        int lastSlashIndex = path.LastIndexOf("/");
        if (lastSlashIndex == -1)
        {
            if (debugOutput) Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " error. Last / not found");
            return string.Empty;
        }
        string result = path.Insert(lastSlashIndex + 1, "thumb/");

        // These four extensions are matched case-insensitively, and the thumbnail for any of them
        // is a .jpg. For example, "pics/a.PNG" becomes "pics/thumb/a.PNG" and then
        // "pics/thumb/a.jpg".
        if (result.EndsWith(".jpg", true, System.Globalization.CultureInfo.InvariantCulture) || result.EndsWith(".png", true, System.Globalization.CultureInfo.InvariantCulture) || result.EndsWith(".mpo", true, System.Globalization.CultureInfo.InvariantCulture) || result.EndsWith(".jps", true, System.Globalization.CultureInfo.InvariantCulture))
        {
            var filenameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(result);
            if (!FileHelper.isWebURL(result))
            {

                result = Path.GetDirectoryName(result) + "/" + filenameWithoutExtension + ".jpg";
            }
            else
            {
                // For web URLs the directory is cut at the last '/' directly rather than going
                // through Path.GetDirectoryName.
                var thumbSlashIndex = result.LastIndexOf("/");
                result = result.Substring(0, thumbSlashIndex) + "/" + filenameWithoutExtension + ".jpg";

            }
        }
        // Path.GetDirectoryName can return backslash separators, so the path is normalized again.
        result = result.Replace('\\', '/');
        return result;
    }
    public static string createStringToThumbnailMedium(string path)
    {
        int lastSlashIndex = path.LastIndexOf("/");
        if (lastSlashIndex == -1)
        {
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " error. Last / not found");
            return string.Empty;
        }
        string result = path.Insert(lastSlashIndex + 1, "thumbMedium/");

        // Unlike the small thumbnail, this step does not normalize backslashes, and it swaps only
        // the last three characters. For example, "a/b.mpo" becomes "a/thumbMedium/b.jpg".
        if (result.EndsWith(".png", true, System.Globalization.CultureInfo.InvariantCulture) || result.EndsWith(".mpo", true, System.Globalization.CultureInfo.InvariantCulture) || result.EndsWith(".jps", true, System.Globalization.CultureInfo.InvariantCulture))
        {
            result = result.Substring(0, result.Length - 3) + "jpg";
        }
        return result;
    }
    public static string createStringWithDifferentExtension(string path, string newExtension)
    {
        var lastDotIndex = path.LastIndexOf(".");
        if (lastDotIndex < 1)
        {
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " error trying to find last . in input: " + path);
            return "";
        }
        // The dot is kept, so newExtension is passed without one. For example, "a/b.txt" with
        // "caldeVel" gives "a/b.caldeVel".
        return path.Substring(0, lastDotIndex + 1) + newExtension;
    }
    public static string extractPath(string path)
    {
        path = path.Replace('\\', '/');
        var lastSlashIndex = path.LastIndexOf("/");
        // A slash at index 0 is rejected too, so "/file" gives "". The result has no trailing
        // slash.
        if (lastSlashIndex < 1)
        {
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " error trying to find last / in input: " + path);
            return "";
        }
        return path.Substring(0, lastSlashIndex);
    }
    public static string getFilenameFromFilenameWithPath(string path)
    {
        // "a/b/c.png" gives "c.png".
        return path.TrimEnd(Path.DirectorySeparatorChar).Split('/', StringSplitOptions.None).Last();
    }
    public static string createStringToCaldeVelFile(string path)
    {
        return createStringWithDifferentExtension(path, "caldeVel");
    }
}
