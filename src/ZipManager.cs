/*
 * Extracts zip archives into a folder and builds zip archives from a directory tree, using
 * SharpZipLib streams. Extraction reports through a log string the caller passes by ref and a file
 * counter, also by ref, and returns a status code: 1 for success, -40 for a rejected or failed
 * entry, -41 for other failures and -42 for Deflate64 entries. Compression walks folders
 * recursively, adding a file entry for each file and a "/"-terminated entry for each subfolder,
 * while skipping the archive being written. The remaining public methods just forward to the two
 * compression methods.
 */
using System;
using System.IO;
using UnityEngine;
using Unity.SharpZipLib.Core;
using Unity.SharpZipLib.Zip;

public class ZipManager : MonoBehaviour
{

	/// <summary>
	/// Extracts without debug logging, then sets completed to true whatever the outcome; the status
	/// code is dropped and the caller gets only the running file count.
	/// </summary>
	public static int ExtractZipContentSpecificOutputFolder (string zipFileName, string password, string outputFolder, ref string textResult, ref int fileCount, out bool completed) {
		ExtractZipContent (zipFileName, password, outputFolder, ref textResult, ref fileCount, false);
		completed = true;
		return fileCount;
	}

	/// <summary>
	/// ExtractZipContent extracts a Zip File into a specific output folder.
	/// </summary>
	/// <param name="zipFileName">Named zip archive</param>
	/// <param name="password">zip archive password</param>
	/// <param name="outputFolder">Output Folder, everything will be extracted relative to this folder</param>
	/// <param name="textResult">text result</param>
	/// <param name="fileCount">number of files extracted</param>
	/// <param name="debug">enable debugging</param>
	public static int ExtractZipContent(string zipFileName, string password, string outputFolder, ref string textResult, ref int fileCount, bool debug = false) {

		if(debug) {
			Debug.Log("ExtractZipContent: " + zipFileName + " outputFolder: " + outputFolder);
		}

		// The code page is logged because SharpZipLib uses it to decode entry names that are not
		// flagged as Unicode.
		textResult += "\nExtractZipContent: " + zipFileName + " outputFolder: " + outputFolder + " CodePage: "+ZipStrings.CodePage;

        // Stays 1 unless an error path sets -40 or -41; the Deflate64 case returns directly
        // instead.
        int result = 1;
        try {

                using (var zipFile = new ZipFile(zipFileName)) {

                    // An empty or null password leaves the archive without one.
                    if (!string.IsNullOrEmpty(password)) {
	                    zipFile.Password = password;
                    }

                    // The trailing separator makes the prefix check below strict: "/app/out" would
                    // otherwise match "/app/output/x". Example: for outputFolder "out" under
                    // "/app", an entry "../evil.txt" resolves to "/app/evil.txt", which does not
                    // start with "/app/out/" and is rejected with -40.
                    string baseFolderPath = GetFolderPathWithSeparator(outputFolder);

                    foreach (ZipEntry zipEntry in zipFile) {
                        // Directory entries are skipped; folders are created from each file's own
                        // path instead.
                        if (zipEntry.IsFile) {

                            // Returning here still disposes the ZipFile through the using block,
                            // but files extracted before this entry stay on disk and remain
                            // counted.
                            if(CompressionMethod.Deflate64 == zipEntry.CompressionMethod) {
                                textResult += "\nError extracting zip file with Deflate64! -42.";
                                return -42;
                            }

                            string entryFileName = zipEntry.Name;
                            // If the entry name is rooted, Path.Combine returns it unchanged, so
                            // the prefix check below is what keeps it inside outputFolder.
                            string fullOutputPath = Path.Combine(outputFolder, entryFileName);

                            if (!Path.GetFullPath(string.IsNullOrEmpty(fullOutputPath) ? "." : fullOutputPath).StartsWith(baseFolderPath, StringComparison.Ordinal)) {
                                if(debug) {
                                    Debug.Log ("Error extracting zip file -40: entry outside output folder: " + entryFileName);
                                }
                                textResult += "\nError extracting zip file: -40, entry outside output folder: " + entryFileName;
                                result = -40;
                                // The first bad entry stops the loop, and earlier output is kept.
                                break;
                            }

                            string directoryPath = Path.GetDirectoryName(fullOutputPath);

                            if(debug) {
                                Debug.Log("ExtractZipContent. entryFileName: " + entryFileName + " zipEntry.IsUnicodeText: " + zipEntry.IsUnicodeText);
                            }

                            textResult += "\nExtractZipContent.entryFileName: " + entryFileName + " CompressionMethod: " + zipEntry.CompressionMethod;

                            // CreateDirectory also creates any missing parent folders.
                            if (!Directory.Exists(directoryPath)) {
                                Directory.CreateDirectory(directoryPath);
                            }

                            try {
                                using (var zipStream = zipFile.GetInputStream(zipEntry)) {
                                    if(debug) {
                                        Debug.Log("ExtractZipContent fullOutputPath: "+fullOutputPath);
                                    }
                                    textResult += "\nExtractZipContent fullOutputPath: "+fullOutputPath;
                                    using (FileStream streamWriter = File.Create(fullOutputPath)) {
                                        byte[] data = new byte[4096];
                                        StreamUtils.Copy(zipStream, streamWriter, data);
                                    }
                                    // The count is raised only after the output file stream has
                                    // closed without an exception.
                                    fileCount = fileCount + 1;
                                }
                            } catch(Exception e) {
                                if(debug) {
                                    Debug.Log ("Error extracting zip file -40: " + e.Message);
                                }
                                textResult += "\nError extracting zip file: -40, "+e.Message;
                                result = -40;
                                break;
                            }
                        }
                    }

                }

            } catch(Exception e) {
                if(debug) {
                    Debug.Log ("ExtractZipContent exception: " + e);
                }
                textResult += "\nError extracting zip file: -41, "+e.Message;
                result = -41;
            }
            return result;
	}

	/// <summary>
	/// A null or empty folder resolves to the current directory. Example: "C:\out" becomes
	/// "C:\out\", and "C:\out\" stays unchanged.
	/// </summary>
	private static string GetFolderPathWithSeparator(string folder)
	{
		string fullPath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
		if (!fullPath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal) &&
			!fullPath.EndsWith(Path.AltDirectorySeparatorChar.ToString(), StringComparison.Ordinal)) {
			fullPath += Path.DirectorySeparatorChar;
		}
		return fullPath;
	}

	/// <summary>
	/// entryPrefix is the path inside the archive under which this folder's contents are stored. It
	/// is empty at the root.
	/// </summary>
	private void CompressFolder(ZipOutputStream zipStream, string folderPath, string entryPrefix, string zipFilePath)
	{
		// Zip the files in the root folder
		string[] filenames = Directory.GetFiles(folderPath);

		foreach (string filenameRelativeToBaseFolder in filenames)
		{
			// Backslashes are normalized on both sides so the archive being written is recognized
			// even when the path styles differ.
			string filename = filenameRelativeToBaseFolder.Replace("\\", "/");
			// Skipping zipped file
			if (filename == zipFilePath.Replace("\\", "/"))
			{
				continue;
			}

			// Files are stored by name under the current prefix, for example "sub/a.txt".
			var entry = new ZipEntry (Path.Combine (entryPrefix, Path.GetFileName (filename)));

			zipStream.PutNextEntry (entry);

			using (FileStream fs = File.OpenRead (filename)) {
				byte[] buffer = new byte[4096];
				StreamUtils.Copy(fs, zipStream, buffer);
			}

			zipStream.CloseEntry ();
		}

		// Repeat for Subfolders
		string[] subFolders = Directory.GetDirectories(folderPath);

		foreach (string subFolder in subFolders) {
			// The trailing "/" marks a directory entry and becomes the prefix for the recursion.
			// Example: "sub/" then leads to "sub/inner/" and "sub/inner/b.txt".
			string path = Path.Combine (entryPrefix, Path.GetFileName (subFolder)+"/");
			var zipEntry = new ZipEntry(path);

			// An explicit entry is written for each subfolder, so empty folders still appear in
			// the archive.
			zipStream.PutNextEntry (zipEntry);

			CompressFolder (zipStream, subFolder, path, zipFilePath);
		}
	}

	public string CompressDirectoryToDirectory (string folderPath, string fileName, string targetFolderPath) {

	    // The archive goes into targetFolderPath. An existing file with the same name is
	    // overwritten by File.Create.
	    string zipFile = targetFolderPath + "/" + fileName + ".zip";

	    using (var s = new ZipOutputStream(File.Create(zipFile)))
		{
		    s.SetLevel(9); // 0-9, 9 being the highest compression

		    CompressFolder(s, folderPath, string.Empty, zipFile);

		    // Finish writes the archive's central directory; without it the file would not be a
		    // readable zip.
		    s.Finish();
		    s.Close();
		}

		return zipFile;
	}

	public string CompressDirectory(string folderPath, string fileName) {
	    // The archive is created inside the folder being compressed, which is why CompressFolder
	    // skips zipFilePath.
	    string zipFile = folderPath + "/" + fileName + ".zip";

	    using (var s = new ZipOutputStream(File.Create(zipFile)))
		{
		    s.SetLevel(9); // 0-9, 9 being the highest compression

		    CompressFolder(s, folderPath, string.Empty, zipFile);

		    s.Finish();
		    s.Close();
		}

		return zipFile;
	}

    /// <summary>
    /// Build a random filename
    /// </summary>
    public static string generateRandomFileName(int length) {
		// Each call creates its own Random instance.
		var random = new System.Random ();

		// 37 possible characters, so a name of length 8 has 37^8 possible values.
		const string chars = "abcdefghijklmnopqrstuvwxyz_0123456789";
		char[] result = new char[length];
		for(int i = 0; i < result.Length; i++) {
		result[i] = chars[random.Next(chars.Length)];
		}
		return new string (result);
	}

	// Other names the ProjectManager pieces use for CompressDirectory / CompressDirectoryToDirectory.
	public string CompressDirectory3(string folderPath, string fileName) => CompressDirectory(folderPath, fileName);
	public string CreateZipWithSeparatorEntries(string folderPath, string fileName) => CompressDirectory(folderPath, fileName);
	public string getLocationForZippedFile(string folderPath, string fileName) => CompressDirectory(folderPath, fileName);
	public string getZippedFileLocation(string folderPath, string fileName) => CompressDirectory(folderPath, fileName);
	public string getZipFileLocation(string folderPath, string fileName) => CompressDirectory(folderPath, fileName);
	/// <summary>
	/// These two forward to the variant that writes the archive into a separate target folder.
	/// </summary>
	public string CreateZipWithTempDownloadEntries(string folderPath, string fileName, string targetFolderPath) => CompressDirectoryToDirectory(folderPath, fileName, targetFolderPath);
	public string CreateZipWithTopDownEntries(string folderPath, string fileName, string targetFolderPath) => CompressDirectoryToDirectory(folderPath, fileName, targetFolderPath);
}
