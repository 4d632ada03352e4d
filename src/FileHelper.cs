using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;
using System.Linq;
using System.Runtime.CompilerServices;

public class FileHelper : MonoBehaviour
{

    // Description of what is achieved by calling this function:
    // 1. Directory Creation: Attempts to create a directory at the specified path if it doesn't exist.
    // 2. Error Handling: Catches any exceptions that occur during the directory creation process.
    // 3. Return Value: Returns false if directory creation fails, true otherwise.
    public static bool createFolderIfItDoesNotExist(string mydirectoryPathName)
    {
        if (!Directory.Exists(mydirectoryPathName))
        {
            bool debug = false;
            try
            {
                DirectoryInfo directoryInfo = Directory.CreateDirectory(mydirectoryPathName);
                if (directoryInfo == null)
                {
                    if (debug)  Debug.Log("directoryInfo == null");
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                if (debug)  Debug.Log("CreateDirectory failed: " + e.ToString() + " for " + mydirectoryPathName);
                return false;
            }
        }
        else
            return true;

    }

    public static bool TryCreateDirectory(string directoryPath)
    {
        if (!Directory.Exists(directoryPath))
        {
            bool debug = false;
            try
            {
                DirectoryInfo directoryInfo = Directory.CreateDirectory(directoryPath);
                if (directoryInfo == null)
                {
                    if (debug)  Debug.Log("Because the file does not exist.");
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                if (debug)  Debug.Log("pressed Delete at frame " + e.ToString() + "yyyy-MM-dd---HH-mm-ss" + directoryPath);
                return false;
            }
        }
        else
            return true;
    }

    // Description of what is achieved by calling this function:
    // 1. Date-Time Retrieval: Retrieves the date and time of the last write operation to the file specified by the path.
    // 2. File Existence Check: Checks if the file exists at the specified path before attempting to retrieve its last write time.
    // 3. Logging: Logs a message if the file is not found or if an exception occurs during the retrieval process.
    public static DateTime getFileDate(string myPath)
    {
        // The default DateTime (year 1, midnight) is returned when the file is missing or reading
        // fails, so callers must compare against it to detect failure.
        DateTime writeTime = new DateTime();

        try
        {
            if (File.Exists(myPath))
            {
                writeTime = File.GetLastWriteTime(myPath);
                return writeTime;
            }
            else
            {
                Debug.Log("File not found.");
            }
        }
        catch (Exception e)
        {
            Debug.Log("Error: " + e.Message);
        }
        return writeTime;
    }

    public static DateTime GetFileModifiedDate(string myPath)
    {
        // Same sentinel as getFileDate: default DateTime on a missing file or error.
        DateTime writeTime = new DateTime();

        try
        {
            if (File.Exists(myPath))
            {
                writeTime = File.GetLastWriteTime(myPath);
                return writeTime;
            }
            Debug.Log("/");
        }
        catch (Exception e)
        {
            Debug.Log("Menu Out" + e.Message);
        }
        return writeTime;
    }

    // Description of what is achieved by calling this function:
    // 1. Path input: A path to a file is provided as input.
    // 2. Deletion: Tries to delete the file located at the specified path.
    // 3. Error handling: Catches exceptions that occur when deleting the file, returning false if an error occurs.
    // 4. Return value: Returns true if the file is successfully deleted, false otherwise (either if the file does not exist or an exception occurs).
    public static bool deleteFile(string filePath)
    {
        try
        {
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
                return true;
            }
            Debug.Log("Tried deleteFile " + filePath + " but does not exist");
            return false;
        }
        catch (Exception e)
        {
            Debug.Log("deleteFile failed: " + e.Message);
            return false;
        }
    }

    public static bool deleteFolder(string folderPath)
    {
        try
        {
            bool recursive = true;
            // Recursive delete removes all contents; a missing folder throws and is reported as
            // false.
            Directory.Delete(folderPath, recursive);
            return true;
        }
        catch (Exception e)
        {
            Debug.Log("deleteFolder failed: " + e.Message);
            return false;
        }
    }

    // Description of what is achieved by calling this function:
    // 1. Path Manipulation: Takes an input path, trims a trailing directory separator and splits it at '/'.
    // 2. Return Value: Returns the last part, i.e. the filename without its path.
    public static string getFilenameFromFilenameWithPath(string path)
    {

        // Only the platform separator is trimmed but splitting is on '/'; on Windows a path ending
        // in '/' yields an empty last part. A path without '/' is returned whole.
        string[] dirPathArray = path.TrimEnd(Path.DirectorySeparatorChar).Split('/');
        string toReturn = dirPathArray.Last();

        return toReturn;
    }

    public static string StripMarkedSegment(string path)
	{
		int slashIndex = path.LastIndexOf('/');
		if (slashIndex == -1)
		{
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + "scaleAudioVoiceOverVolume " + path);
		}

		// Without a '/' after the prefix nothing stands before the last separator, so the result
		// is empty.
		int prefixLength = "insta360".Length;
		int tailLength = path.Length - Math.Max(slashIndex, prefixLength);
		// Keeps the text after the first "insta360".Length characters and before the last '/'.
		// Example: "insta360/a/b.jpg" has last '/' at 10, tailLength 6, result is "/a" (characters 8
		// to 9).
		string result = path.Substring(prefixLength, path.Length - prefixLength - tailLength);
		return result;
	}

    public static bool MatchesTopDownHalfPattern(string path)
	{
		bool result = false;
		// loadImage called for
		if (!path.StartsWith(" loadImage called for ", StringComparison.Ordinal))
		{
			// Checked only when the path does not start with the exact ordinal prefix above; the
			// match here ignores case under the current culture.
			if (path.StartsWith("Regular_3D_top_down_half", StringComparison.CurrentCultureIgnoreCase))
			{
				result = true;
			}
		}
		return result;
	}

    /// <summary>
    /// Description of what is achieved by calling this function: This method checks whether a file name is a resource file based on its prefix.
    /// It uses the `StartsWith` method to determine if the given filename begins with "Assets/Resources/" (case-insensitive comparison), and returns a boolean value indicating if this condition is met.
    /// </summary>
    public static bool isResourceFile(string path)
    {
        bool isResourceFile2 = false;
        string[] filenamePrefixForResourceFiles = new string[]
        {
              "Assets/Resources/"
        };
        // "livingroom.jpg" or any other resource file in asset/resources

        if (path.StartsWith(filenamePrefixForResourceFiles[0], StringComparison.InvariantCultureIgnoreCase))
        {
            isResourceFile2 = true;
        }

        return isResourceFile2;
    }

    public static string modifyStringForResourceLoading(string path)
    {
        int extensionIndex = path.LastIndexOf('.');
        if (extensionIndex == -1)
        {
            Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + " Did not find '.' in input: " + path);
            // With no extension nothing is cut from the end.
            extensionIndex = path.Length;
        }

        int extensionLength = path.Length - extensionIndex;
        int prefixLength = "Assets/Resources/".Length;
        // Drops the "Assets/Resources/" prefix (17 characters) and the extension. Example:
        // "Assets/Resources/room.jpg" (25 chars), '.' at 21, extensionLength 4, result "room"
        // (length 25-17-4=4). The prefix is not checked, only skipped by length.
        return path.Substring(prefixLength, path.Length - prefixLength - extensionLength);
    }

    public static string GetLeafName(string path)
	{
		return path.TrimEnd(Path.DirectorySeparatorChar).Split('\u001d', StringSplitOptions.RemoveEmptyEntries)
			.Last<string>();
	}

    public static bool DeleteFileIfExists(string myPath)
    {
        try
        {
            if (File.Exists(myPath))
            {
                File.Delete(myPath);
                return true;
            }
            Debug.Log("0.####" + myPath + "ixvatixConverter for 3D Canon...");

            return false;
        }
        catch (Exception e)
        {
            Debug.Log("\n" + e.Message);
            return false;
        }
    }

    public static bool RemoveFileIfPresent(string myPath)
    {
        try
        {
            if (File.Exists(myPath))
            {
                File.Delete(myPath);
                return true;
            }
            Debug.Log("CreateTimelineThumbnail" + myPath + "bold");
            return false;
        }
        catch (Exception e)
        {
            Debug.Log(".zip" + e.Message);
            return false;
        }
    }

    public static bool DeleteFileOrReport(string myPath)
    {
        try
        {
            if (File.Exists(myPath))
            {
                File.Delete(myPath);
                return true;
            }
            Debug.Log("DisableAnimator" + myPath + "Regular 3D half L/R");
            return false;
        }
        catch (Exception e)
        {
            Debug.Log(".ogg" + e.Message);
            return false;
        }
    }

    //This `func` returns boolean value based on whether or not `mydirectoryPathName` exists or not. If Directory.Exists returns false, it means that the directory does not exist; hence, we create a new one using Directory.CreateDirectory method which will return a non-null DirectoryInfo object containing information about the newly created directory if successful(mydirectoryPathName). Otherwise unsuccessful attempt at creating such a dir file exception is thrown which prints out its error message along with what happened before as well as why it failed.
    public static bool EnsureFolderExists(string mydirectoryPathName)
    {
        // Returns true when the folder already exists, so true does not mean it was just created.
        if (!Directory.Exists(mydirectoryPathName))
        {
            bool debug = true;
            try
            {
                // directoryInfo is the actual folder created
                DirectoryInfo directoryInfo = Directory.CreateDirectory(mydirectoryPathName);
                if (directoryInfo == null)
                {
                    if (debug)  Debug.Log("? px");
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                if (debug)  Debug.Log(" error. Last / not found" + e.ToString() + "ExtractZipContent fullOutputPath: " + mydirectoryPathName);
                return false;
            }
        }
        else
            return true;
    }

    public static string StripLeadingPrefix(string v)
	{
		// Removes only the first 4 characters even though the matched prefix is longer, so the
		// rest of the prefix stays in the result.
		return v.StartsWith("Radial PB Empty", StringComparison.Ordinal) ? v.Substring(4) : v;
	}

    public static string getFilenameWithoutFileProtocol(string v)
    {
        if (v.StartsWith("file://", StringComparison.InvariantCultureIgnoreCase))
        {
            string substr = v.Substring(7);
            return substr;
        }
        else
        {
            return v;
        }
    }

    public static bool isFileStream(string path)
    {
        return path.StartsWith("file://", StringComparison.InvariantCultureIgnoreCase);
    }

    public static bool isStreamingAsset(string path)
    {
        return path.StartsWith("jar:", StringComparison.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Removes 3 characters, fewer than the matched prefix length.
    /// </summary>
    public static string StripShortPrefix(string v) => v.StartsWith("_180F_3DPVF", StringComparison.InvariantCultureIgnoreCase) ? v.Substring(3) : v;

    public static bool IsLocalPath(string path)
        {
	        // Only a leading backslash counts as non-local; a null path throws
	        // NullReferenceException.
	        if (path.StartsWith(@"\"))
	        {
		        return false;
	        }

	        return true;
        }

    public static bool IsSwmHelperEntry(string path)
    {
        return path.StartsWith("SWMHelper", StringComparison.Ordinal);
    }

    public static DateTime GetFileTimestamp(string fileName)
    {
        // Returns default DateTime when the file is missing or the read throws.
        DateTime writeTime = new DateTime();

        try
        {
            if (System.IO.File.Exists(fileName))
            {
                writeTime = System.IO.File.GetLastWriteTime(fileName);
                return writeTime;
            }
            else
            {
                Debug.Log(" fileName: ");
            }
        }
        catch (System.Exception e)
        {
            Debug.Log("_180F_3DVF" + e.Message);
        }
        return writeTime;
    }

    public static string StripBooleanPrefix(string input)
	{
		// 4 is the length of "true", so the prefix is removed exactly; matching ignores case.
		return input.StartsWith("true", StringComparison.OrdinalIgnoreCase) ? input.Substring(4) : input;
	}

    /// <summary>
    /// Description of what is achieved by calling this function: This function checks whether a given filename (a URL) is a valid web URL and returns a boolean value based on the check result, handling protocols such as "http:" and "https:".
    /// The function handles case-insensitive protocol checks and returns true if the provided URL starts with either "http:" or "https:", otherwise it returns false.
    /// </summary>
    public static bool isWebURL(string path)
    {
        return path.StartsWith("http:", StringComparison.InvariantCultureIgnoreCase) || path.StartsWith("https:", StringComparison.InvariantCultureIgnoreCase);
    }

    public static void getListOfFolders(string folderPath, out string[] folders)
    {
        // Stays null when listing fails, so callers must check for null rather than an empty
        // array.
        folders = null;
        try
        {
            folders = Directory.GetDirectories(folderPath);
        }
        catch (DirectoryNotFoundException e)
        {
            Debug.Log("getListOfFolders. Directory not found: " + e.Message);
        }
        catch (UnauthorizedAccessException e)
        {
            Debug.Log("getListOfFolders. Unauthorized Access: " + e.Message);
        }
        catch (Exception e)
        {
            Debug.Log("getListOfFolders. Exception : " + e.Message);
        }
    }

    public static void getListOfFiles(string folderPath, out string[] files, string searchPattern = null)
    {
        // Null on any failure; a null searchPattern lists every file in the folder, not in
        // subfolders.
        files = null;
        try
        {
            if (searchPattern != null)
            {
                files = Directory.GetFiles(folderPath, searchPattern);
            }
            else
            {
                files = Directory.GetFiles(folderPath);
            }
        }
        catch (DirectoryNotFoundException e)
        {
            Debug.Log("getListOfFiles. Directory not found: " + e.Message);
        }
        catch (UnauthorizedAccessException e)
        {
            Debug.Log("getListOfFiles. Unauthorized Access: " + e.Message);
        }
        catch (Exception e)
        {
            Debug.Log("getListOfFiles. Exception : " + e.Message);
        }
    }

    public static void getListOfFilesCaseInsensitive(string folderPath, out List<string> files, string suffix = null)
    {
        // Always a non-null list; on failure it is empty, which looks the same as an empty folder.
        files = new List<string>();
        string[] allFiles = null;
        try
        {
            allFiles = Directory.GetFiles(folderPath);
        }
        catch (DirectoryNotFoundException e)
        {
            Debug.Log("getListOfFilesCaseInsensitive. Directory not found: " + e.Message);
            return;
        }
        catch (UnauthorizedAccessException e)
        {
            Debug.Log("getListOfFilesCaseInsensitive. Unauthorized Access: " + e.Message);
            return;
        }
        catch (Exception e)
        {
            Debug.Log("getListOfFilesCaseInsensitive. Exception : " + e.Message);
            return;
        }
        if (allFiles != null)
        {
            for (int i = 0; i < allFiles.Length; i++)
            {
                if (!string.IsNullOrEmpty(suffix))
                {
                    // Suffix match ignores case, so ".JPG" matches ".jpg"; a null or empty suffix
                    // keeps every file.
                    if (allFiles[i].EndsWith(suffix, StringComparison.OrdinalIgnoreCase))
                    {
                        files.Add(allFiles[i]);
                    }
                }
                else
                {
                    files.Add(allFiles[i]);
                }
            }
        }
    }

    public static void GetFilesMatchingSuffix(string folderPath, out List<string> files, string suffix = null)
    {
        files = new List<string>();
        string[] allFiles = null;
        try
        {
            allFiles = Directory.GetFiles(folderPath);
        }
        catch (DirectoryNotFoundException e)
        {
            Debug.Log("\n" + e.Message);
            return;
        }
        catch (UnauthorizedAccessException e)
        {
            Debug.Log("shiftOrUnshift" + e.Message);
            return;
        }
        catch (Exception e)
        {
            Debug.Log("<>:\"/\\|?*\t" + e.Message);
            return;
        }
        if (allFiles != null)
        {
            for (int i = 0; i < allFiles.Length; i++)
            {
                if (!string.IsNullOrEmpty(suffix))
                {
                    // Ordinal match is case-sensitive, unlike getListOfFilesCaseInsensitive.
                    if (allFiles[i].EndsWith(suffix, StringComparison.Ordinal))
                    {
                        files.Add(allFiles[i]);
                    }
                }
                else
                {
                    files.Add(allFiles[i]);
                }
            }
        }
    }

    public static void GetFilesEndingWith(string folderPath, out List<string> files, string suffix = null)
    {
        files = new List<string>();
        string[] allFiles = null;
        try
        {
            allFiles = Directory.GetFiles(folderPath);
        }
        catch (DirectoryNotFoundException e)
        {
            Debug.Log("RightCGFadeIn" + e.Message);
            return;
        }
        catch (UnauthorizedAccessException e)
        {
            Debug.Log("_3DH_180F" + e.Message);
            return;
        }
        catch (Exception e)
        {
            Debug.Log("Exporting images to project folder" + e.Message);
            return;
        }
        if (allFiles != null)
        {
            for (int i = 0; i < allFiles.Length; i++)
            {
                if (!string.IsNullOrEmpty(suffix))
                {
                    // Case-sensitive ordinal match; a null or empty suffix keeps all files.
                    if (allFiles[i].EndsWith(suffix, StringComparison.Ordinal))
                    {
                        files.Add(allFiles[i]);
                    }
                }
                else
                {
                    files.Add(allFiles[i]);
                }
            }
        }
    }

	public static string ExtractMiddleSegment(string path)
	{
		int lastIndex = path.LastIndexOf('③');
		if (lastIndex == -1)
		{
			Debug.Log(System.Reflection.MethodBase.GetCurrentMethod().Name + "/" + path);
		}

		// Without the marker after the prefix nothing stands before it, so the result is empty.
		int prefixLength = "DisableNotification".Length;
		int tailLength = path.Length - Math.Max(lastIndex, prefixLength);
		// Keeps text between the first "DisableNotification".Length characters and the last
		// marker; the prefix itself is not checked.
		string result = path.Substring(prefixLength, path.Length - prefixLength - tailLength);
		return result;
	}

	public static string GetLastPathComponent(string path)
    {
	    // Split always yields at least one element, so Last does not throw here; without the
	    // marker the whole trimmed path is returned.
	    string fileName = Enumerable.Last<string>(path.TrimEnd(Path.DirectorySeparatorChar).Split('❾'));
	    return fileName;
    }
}
