using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using OpenCVForUnity.CoreModule;
using OpenCVForUnity.ImgprocModule;
using OpenCVForUnity.ImgcodecsModule;
using OpenCVForUnity.UnityUtils;

using UnityEngine.Networking;

public class ImageLoader : MonoBehaviour
{
    /// <summary>
    /// Same folder name as the "/.cache/" literal that getCachedURL inserts after the working
    /// directory.
    /// </summary>
    public const string CACHE_FOLDER = ".cache";
    public const string CACHE_MAP_FOLDER = ".cache/.map";

    /// <summary>
    /// Size limit for decoded images. It is used both to choose the reduced decode scale and as the
    /// bounding box for the final resize.
    /// </summary>
    private const int MAX_MAT_WIDTH = 2048;
    private const int MAX_MAT_HEIGHT = 1300;
    /// <summary>
    /// Shared by every caller of loadImageIntoTextureSimple. While it is true, further coroutines
    /// wait frame by frame, so only one load runs at a time.
    /// </summary>
    private static bool loadIsRunning = false;

    /// <summary>
    /// Coroutine that decodes the file at url and delivers the result through callback. The
    /// incoming inputTexture is always replaced before the callback runs, so callers must use the
    /// callback argument. If imageBlueCat is non-null, it receives the estimated original JPEG
    /// size.
    /// </summary>
    public static IEnumerator loadImageIntoTextureSimple(System.Action<Texture2D> callback, string url, Texture2D inputTexture, ImageBlueCat imageBlueCat)
    {
        // Yielding null waits one frame per check, so queued loads poll until the running one
        // clears the flag in its finally block.
        while (loadIsRunning)
        {
            yield return null;
        }

        loadIsRunning = true;
        try
        {

        url = url.Trim();
        int frameCount = Time.frameCount;
        Debug.Log($"{frameCount} loadImageIntoTextureSimple for url incoming: {url}");

        // The 1/8 decode is cheap and serves only to measure the image. Each later yield spreads
        // the work over several frames.
        Mat mat = Imgcodecs.imread(url, Imgcodecs.IMREAD_REDUCED_COLOR_8);
        yield return null;
        if (!mat.empty())
        {
            // Get original dimensions
            int originalWidth = mat.width() * 8;  // we need to multiply by 8 to convert from OpenCVForUntiy width/height to the original one in the JPEG file
            int originalHeight = mat.height() * 8;

            // The original size is the 1/8 size times 8, so it is always a multiple of 8, and the
            // 1/2 and 1/4 sizes are derived the same way.
            if (imageBlueCat != null) {
                imageBlueCat.jpegOriginalWidth = originalWidth;
                imageBlueCat.jpegOriginalHeight = originalHeight;
            }

            // Store optimal reading sizes for each threshold
            int width1_2 = mat.width() * 4;  // First threshold
            int height1_2 = mat.height() * 4;

            int width1_4 = mat.width() * 2;  // Second threshold
            int height1_4 = mat.height() * 2;

            int width1_8 = mat.width();      // Third threshold
            int height1_8 = mat.height();


            // Example: an 8000x6000 file decodes to 1000x750, which gives 4000x3000 at half scale
            // and 2000x1500 at quarter scale. Since 2000 < 2048, the quarter scale is chosen.
            int desiredReadingSize = ImageLoader.getBestDesiredReadingSize(
                originalWidth, originalHeight,
                width1_2, height1_2,
                width1_4, height1_4,
                width1_8, height1_8
            );

            // If the 1/8 decode is already the right scale, it is reused without a second read.
            if(desiredReadingSize != Imgcodecs.IMREAD_REDUCED_COLOR_8)
            {
                mat.release();
                // Any other result (IMREAD_UNCHANGED) falls to a plain imread with default flags,
                // which reads at full size.
                if(desiredReadingSize == Imgcodecs.IMREAD_REDUCED_COLOR_2 || desiredReadingSize == Imgcodecs.IMREAD_REDUCED_COLOR_4)
                {
                    mat = Imgcodecs.imread(url, desiredReadingSize);
                } else {
                    mat = Imgcodecs.imread(url);
                }
                yield return null;
            }

            // Example: a 2000x1500 mat gives ratio min(2048/2000, 1300/1500) = 0.8667, so it
            // becomes 1733x1300. INTER_AREA averages pixels, which suits shrinking.
            if (mat.width() > MAX_MAT_WIDTH || mat.height() > MAX_MAT_HEIGHT)
            {
                var ratio = System.Math.Min((double)MAX_MAT_WIDTH / mat.width(), (double)MAX_MAT_HEIGHT / mat.height());
                var maxMatWidth = (int)System.Math.Round(mat.width() * ratio);
                var maxMatHeight = (int)System.Math.Round(mat.height() * ratio);
                OpenCVForUnity.CoreModule.Size size = new OpenCVForUnity.CoreModule.Size(maxMatWidth, maxMatHeight);
                Mat temp = new Mat();
                Imgproc.resize(mat, temp, size, 0, 0, Imgproc.INTER_AREA);
                mat.release();
                mat = temp;
                yield return null;
            }

            // imread returns BGR order, while the RGB24 texture expects RGB.
            Imgproc.cvtColor(mat, mat, Imgproc.COLOR_BGR2RGB);
            yield return null;

            // Create the texture first
            inputTexture = new Texture2D(mat.width(), mat.height(), TextureFormat.RGB24, true);
        
            // Convert Mat directly to texture without re-encoding
            Utils.matToTexture2D(mat, inputTexture, true, 0, true, true);
            yield return null;
            // The pixels now live in the texture, so the native Mat memory can be freed.
            mat.release();
        } else
        {
            Debug.Log("OpenCV was not able to open the image. Could be special characters. We try with WebRequest now: " + url);
            if (!url.StartsWith("file://", StringComparison.InvariantCultureIgnoreCase))
            {
                url = "file://" + url;
            }
            using (UnityWebRequest www = UnityWebRequestTexture.GetTexture(url))
            {
                yield return www.SendWebRequest();
                if (www.result != UnityWebRequest.Result.Success)
                {
                    // If both loaders fail, a 2x2 placeholder is built. It needs 12 bytes, 2*2
                    // pixels times 3 RGB24 bytes, which SetPixelData writes into mip level 0.
                    inputTexture = new Texture2D(2,2, TextureFormat.RGB24, true);
                    byte[] pixels = new byte[] { // 2x2 RGB
		                   0xFF, 0x00, 0x00, 0x00, 0xFF, 0x00, 0x00, 0x00, 0xFF, 0xFF, 0xEB, 0x04
	                }; 
                    inputTexture.SetPixelData(pixels, 0);
                    inputTexture.Apply();
                    Debug.Log("loadImageIntoTextureSimple FAIL both OpenCV and WebRequest");
                } else
                {
                    // On success, the downloaded texture replaces inputTexture directly.
                    inputTexture = ((DownloadHandlerTexture)www.downloadHandler).texture;
                    Debug.Log("loadImageIntoTextureSimple WebRequest SUCCESS");
                }
            }
            Debug.Log("loadImageIntoTextureSimple FAIL");
        }
        // These settings are applied on every branch: the OpenCV texture, the downloaded one and
        // the placeholder.
        inputTexture.filterMode = FilterMode.Bilinear;
        inputTexture.wrapMode = TextureWrapMode.Clamp;
        }
        finally
        {
            // The flag is released even if an exception escapes, so waiting loads are not blocked
            // forever.
            loadIsRunning = false;
        }
        // The callback runs after the flag is cleared, so a callback that starts another load does
        // not wait on itself. An exception inside the try block skips the callback.
        callback(inputTexture);
    }

    public static IEnumerator loadImage(string url, int expectedImageType, List<ImageBlueCat> blueCatListLocal)
    {
        yield return null;
    }

    /// <summary>
    /// Returns the decode flag for the largest scale at which either side drops below the limit. If
    /// neither side drops below it even at 1/4, 1/8 is kept. For example, a 1600x4000 original
    /// returns IMREAD_UNCHANGED because 1600 &lt; 2048.
    /// </summary>
    private static int getBestDesiredReadingSize(
        int matOriginalWidth,
        int matOriginalHeight,
        int width1_2,  // 4*width (width of the 1/2 scale image)
        int height1_2, // 4*height (height of the 1/2 scale image)
        int width1_4,  // 2*width (width of the 1/4 scale image)
        int height1_4, // 2*height (height of the 1/4 scale image)
        int width1_8,  // 1*width (width of the 1/8 scale image)
        int height1_8  // 1*height (height of the 1/8 scale image)
    )
    {
        if (matOriginalWidth < MAX_MAT_WIDTH || matOriginalHeight < MAX_MAT_HEIGHT)
        {
            return Imgcodecs.IMREAD_UNCHANGED;
        }

        // Example: for a 3000x2000 original, the half scale gives 1500x1000, and 1500 < 2048
        // selects IMREAD_REDUCED_COLOR_2.
        if (width1_2 < MAX_MAT_WIDTH || height1_2 < MAX_MAT_HEIGHT)
        {
            return Imgcodecs.IMREAD_REDUCED_COLOR_2;
        }

        if (width1_4 < MAX_MAT_WIDTH || height1_4 < MAX_MAT_HEIGHT)
        {
            return Imgcodecs.IMREAD_REDUCED_COLOR_4;
        }

        return Imgcodecs.IMREAD_REDUCED_COLOR_8;
    }

    /// <summary>
    /// Builds a text label for an OpenCV type code. The low CV_CN_SHIFT bits hold the depth and the
    /// higher bits hold the channel count minus one. Example: type 21 gives 21 &amp; 7 = 5, which
    /// is "32F", and 1 + (21 &gt;&gt; 3) = 3, so the result is "32FC3".
    /// </summary>
    public static string type2str(int type) {
        //https://stackoverflow.com/questions/10167534/how-to-find-out-what-type-of-a-mat-object-is-with-mattype-in-opencv
        string r = string.Empty;

        // Retrieve the depth of the Mat
        int depth = type & ((1 << CvType.CV_CN_SHIFT) - 1); // Mask for CV_8U to CV_64F
        // Retrieve the number of channels
        int channels = 1 + (type >> CvType.CV_CN_SHIFT); // CV_CN_SHIFT separates depth from channels

        // Determine the OpenCV depth type (CV_8U, CV_8S, etc.)
        switch (depth)
        {
            case 0:
                r = "8U";
                break;   // 8-bit unsigned integers ( 0..255 ) 
            case 1:
                r = "8S";
                break;  // 8-bit signed integers ( -128..127 ) 
            case 2:
                r = "16U";
                break; // 16-bit unsigned integers ( 0..65535 ) 
            case 3:
                r = "16S";
                break; // 16-bit signed integers ( -32768..32767 ) 
            case 4:
                r = "32S";
                break; // 32-bit signed integers ( -2147483648..2147483647 ) 
            case 5:
                r = "32F";
                break; // 32-bit floating-point number ( -FLT_MAX..FLT_MAX, INF, NAN ) 
            case 6:
                r = "64F";
                break; // 64-bit floating-point number ( -DBL_MAX..DBL_MAX, INF, NAN ) 
            // Depth 7 and any other unlisted value is labelled "User".
            default:
                r = "User"; // Custom/unknown depth type
                break;
        }
        // Append 'C' for channels
        r += "C";
        r += (channels).ToString();

        return r;
    }

    /// <summary>
    /// Creates each missing folder above the file in url. The last '/' segment is taken as the file
    /// name and is never created.
    /// </summary>
    public static void ensureCachedPathsExist(string url)
    {
        try
        {
            // If the parent folder already exists, nothing is done. If GetDirectoryName throws,
            // the error is logged and the folders are still built below.
            if (Directory.Exists(Path.GetDirectoryName(url)))
            {
                return;
            }
        }
        catch (Exception ex)
        {
            Debug.Log("ensureCachedPathsExist failed: " + ex.ToString() + " for " + url);
        }
        // The path is split only on '/', which is why getCachedURL converts backslashes first.
        // Example: "D:/app/.cache/host/a.jpg" creates D:/app, D:/app/.cache and D:/app/.cache/host
        // in that order.
        string[] parts = url.Split('/');
        string path = parts[0];
        for (int i = 1; i < parts.Length - 1; i++)
        {
            path = path + "/" + parts[i];
            FileHelper.createFolderIfItDoesNotExist(path);
        }
    }

    /// <summary>
    /// Writes fileData to outputPath after making sure its folders exist. Errors are only logged,
    /// so callers get no sign that a write failed.
    /// </summary>
    public static void saveFileToCache(string outputPath, byte[] fileData)
    {
        ensureCachedPathsExist(outputPath);
        string path = outputPath;
        try
        {
            // FileMode.Create truncates an existing file, and FileShare.ReadWrite lets other
            // handles read or write the file while it is open.
            using (FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
            {
                fileStream.Write(fileData, 0, fileData.Length);
            }
        }
        catch (IOException ex)
        {
            Debug.Log("saveFileToCache. IOException for " + path + " " + ex.Message);
        }
        catch (UnauthorizedAccessException ex2)
        {
            Debug.Log("saveFileToCache. UnauthorizedAccessException for " + path + " " + ex2.Message);
        }
        catch (Exception ex3)
        {
            Debug.Log("saveFileToCache. Exception for " + path + " " + ex3.Message);
        }
    }

    public static string getCleanUrlNoProtocol(string url, bool logErrors = true)
    {
        // Find the protocol part (before "://")
        var protocolEndIndex = url.IndexOf("//");
        // Without "//" the input comes back as is, and invalid path characters are not replaced.
        if (protocolEndIndex == -1)
        {
            if (logErrors)Debug.Log("getCleanUrlNoProtocol: did not find //: " + url);
            return url;
        }

        // Get everything after the "//"
        return replaceInvalidPathChars(url.Substring(protocolEndIndex + 2));
    }

    public static string getCachedURL(string url, string applicationPathWindowsStyle, string applicationPathWindowsCorrectedLetterCaps)
    {
        var currentFolder = getCurrentFolder(applicationPathWindowsStyle, applicationPathWindowsCorrectedLetterCaps).Replace("\\", "/");
        var logErrors = false;
        var urlNoProtocol = getCleanUrlNoProtocol(url, logErrors);
        urlNoProtocol = urlNoProtocol.Replace("\\", "/");
        // Colons are replaced before the working directory is prepended, so only colons from the
        // URL change, not the drive letter of the current folder.
        urlNoProtocol = urlNoProtocol.Replace(":", "_");
        urlNoProtocol = urlNoProtocol.TrimStart('/');
        var cachedURLString = currentFolder + "/.cache/" + urlNoProtocol;

        // Each suffix check cuts exactly the extension letters and appends "jpg", keeping the dot.
        // For example, ".mpo" cuts 3 characters and ".insp" cuts 4.
        if (cachedURLString.EndsWith(".mpo", StringComparison.InvariantCultureIgnoreCase))
        {
            cachedURLString = cachedURLString.Substring(0, cachedURLString.Length - 3) + "jpg";
        }
        if (cachedURLString.EndsWith(".jps", StringComparison.InvariantCultureIgnoreCase))
        {
            cachedURLString = cachedURLString.Substring(0, cachedURLString.Length - 3) + "jpg";
        }
        if (cachedURLString.EndsWith(".insp", StringComparison.InvariantCultureIgnoreCase))
        {
            cachedURLString = cachedURLString.Substring(0, cachedURLString.Length - 4) + "jpg";
        }


        if (cachedURLString.EndsWith(".bmp", StringComparison.InvariantCultureIgnoreCase))
        {
            cachedURLString = cachedURLString.Substring(0, cachedURLString.Length - 3) + "jpg";
        }
        if (cachedURLString.EndsWith(".webp", StringComparison.InvariantCultureIgnoreCase))
        {
            cachedURLString = cachedURLString.Substring(0, cachedURLString.Length - 4) + "jpg";
        }
        // ".tiff" is tested before ".tif". Once it has been rewritten to ".jpg", the ".tif" test
        // no longer matches.
        if (cachedURLString.EndsWith(".tiff", StringComparison.InvariantCultureIgnoreCase))
        {
            cachedURLString = cachedURLString.Substring(0, cachedURLString.Length - 4) + "jpg";
        }
        if (cachedURLString.EndsWith(".tif", StringComparison.InvariantCultureIgnoreCase))
        {
            cachedURLString = cachedURLString.Substring(0, cachedURLString.Length - 3) + "jpg";
        }
        if (cachedURLString.EndsWith(".gif", StringComparison.InvariantCultureIgnoreCase))
        {
            cachedURLString = cachedURLString.Substring(0, cachedURLString.Length - 3) + "jpg";
        }

        // Treats a string that contains '=' as a query URL. '?' becomes '_', and a last segment
        // without a dot gets ".jpg". Example: "host/get?id=5" becomes "host/get_id=5.jpg".
        if (cachedURLString.Contains("="))
        {
            cachedURLString = cachedURLString.Replace("?", "_");
            if (!cachedURLString.Split('/').Last().Contains("."))
            {
                cachedURLString += ".jpg";
            }
        }

        return cachedURLString;
    }

    /// <summary>
    /// Replaces every character from Path.GetInvalidPathChars with '_', one Replace call per
    /// character.
    /// </summary>
    private static string replaceInvalidPathChars(string path)
    {
        char[] invalidPathChars = Path.GetInvalidPathChars();
        foreach (char c in invalidPathChars)
        {
            path = path.Replace(c.ToString(), "_");
        }
        return path;
    }

    /// <summary>
    /// Splitting with a null separator breaks on all whitespace characters, and empty entries are
    /// dropped. Joining the pieces gives, for example, "a b\tc" to "abc".
    /// </summary>
    public static string removeWhitespace(string text)
    {
        return string.Join("", text.Split(null as char[], StringSplitOptions.RemoveEmptyEntries));
    }

    /// <summary>
    /// Both overloads return the process working directory with forward slashes, and none of the
    /// parameters affect the result.
    /// </summary>
    public static string getCurrentFolder(string url, string applicationPathWindowsStyle, string applicationPathWindowsCorrectedLetterCaps)
    {
        return Directory.GetCurrentDirectory().Replace("\\", "/");
    }

    public static string getCurrentFolder(string applicationPathWindowsStyle, string applicationPathWindowsCorrectedLetterCaps)
    {
        return Directory.GetCurrentDirectory().Replace("\\", "/");
    }
}
