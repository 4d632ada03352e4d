/*
 * Converts a folder of JPEG photos by remapping each one through a float map chosen by camera and
 * lens, then writes the result and selected metadata to an output subfolder. A download coroutine
 * fetches a zip of map files into the app's temporary cache and unpacks it on a background thread.
 * The state of the buttons follows whether that maps folder holds entries. Execute starts a
 * coroutine that reads each image's camera and lens model and picks a map file from the combined
 * string. processImage and convertImageMath then load the map, cached between images, optionally
 * mask its edges, remap the image with OpenCV and copy EXIF tags. Start must run first, because it
 * builds the cache paths and creates the empty map matrix that the conversion checks.
 */
using Crosstales.FB;
using DigitalRuby.Threading;
using ExifLibrary;
using OpenCVForUnity.CoreModule;
using OpenCVForUnity.ImgcodecsModule;
using OpenCVForUnity.ImgprocModule;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Directory = System.IO.Directory;
using Exception = System.Exception;
using Exif = ExifLibrary;
using File = System.IO.File;
using Random = UnityEngine.Random;

public class IxvatixConverter : MonoBehaviour
{
    /// <summary>
    /// Start joins the three path constants below as
    /// temporaryCachePath/ixvatixConverterPath/exrMapsPath/exrMapsPathThisVersion to find the maps
    /// folder.
    /// </summary>
    public static string ixvatixConverterPath = "ixvatixConverter";
    public static string exrMapsPath = "exr-maps";
    /// <summary>
    /// Subfolder for the current map set. deleteDownloadedData removes its parent, so older sets
    /// stored beside it are deleted too.
    /// </summary>
    public static string exrMapsPathThisVersion = "2025-04";

    /// <summary>
    /// PlayerPrefs key holding the last folder picked in browse. Start reads it back, using the
    /// sentinel "empty" for an unset value.
    /// </summary>
    private const string LOCAL_LENSES_CAMERA_FOLDER_PATH_KEY = "ConverterStartFolder";

    private static string R5_5_2MM = "R5_5.2mm.pfm";
    private static string R5_7_8MM = "R5_7.8mm.pfm";
    private static string R7_3_9MM = "R7_3.9mm.pfm";
    private static string R7_7_8MM = "R7_7.8mm.pfm";

    /// <summary>
    /// Keys must equal "camera, lens" exactly as executeCoroutine builds them, with a comma and one
    /// space. Lookup uses the default case-sensitive comparer, so any difference in spelling or
    /// spacing finds no map and aborts the batch.
    /// </summary>
    private static Dictionary<string, string> modelLensToExrMap = new Dictionary<string, string>
    {
        { "Canon EOS R5, RF5.2mm F2.8 L DUAL FISHEYE", R5_5_2MM },
        { "Canon EOS R5, RF-S7.8mm F4 STM DUAL", R5_7_8MM },
        { "Canon EOS R7, RF-S3.9mm F3.5 STM DUAL FISHEYE", R7_3_9MM },
        { "Canon EOS R7, RF-S7.8mm F4 STM DUAL", R7_7_8MM },
    };

    // Hashsets for Exif-Tags to be copied to output image file //
    static readonly HashSet<Exif.ExifTag> MinimalExifToCopy = new()
    {
        Exif.ExifTag.Model,
        Exif.ExifTag.Make,
        Exif.ExifTag.Software,
        Exif.ExifTag.DateTime
    };

    /// <summary>
    /// In copyExifData, these filter tags from the EXIF sub-IFD. GPS tags need no list because all
    /// of them are copied.
    /// </summary>
    static readonly HashSet<Exif.ExifTag> ExtendedExifToCopy = new()
    {
        Exif.ExifTag.ExposureTime,
        Exif.ExifTag.FNumber,
        Exif.ExifTag.ISOSpeedRatings,
        Exif.ExifTag.DateTimeOriginal,
        Exif.ExifTag.DateTimeDigitized,
        Exif.ExifTag.ShutterSpeedValue,
        Exif.ExifTag.ApertureValue,
        Exif.ExifTag.BrightnessValue,
        Exif.ExifTag.ExposureBiasValue,
        Exif.ExifTag.FocalLength,
        Exif.ExifTag.LensModel,
        Exif.ExifTag.WhiteBalance,
        Exif.ExifTag.ExposureMode,
        Exif.ExifTag.ExposureProgram,
        Exif.ExifTag.ExposureBiasValue,
        Exif.ExifTag.Flash,
        Exif.ExifTag.ExifVersion,
        Exif.ExifTag.MeteringMode,
        Exif.ExifTag.BodySerialNumber,
        Exif.ExifTag.LensSerialNumber
    };

    public Button downloadDataButton;
    public Button deleteDownloadedDataButton;
    public Button browseButton;
    public Button openFolderButton;
    public Button executeButton;
    public TMP_InputField pathInputfield;
    public TextMeshProUGUI resultsTextMesh;
    public MetadataInspector metadataInspector;

    /// <summary>
    /// Root of all downloaded map sets. Start sets it, and deleteDownloadedData deletes it
    /// recursively.
    /// </summary>
    private string pathToGalleryBaseImages = string.Empty;
    /// <summary>
    /// Folder for the current map set, a child of pathToGalleryBaseImages. Extraction writes here
    /// and processImage reads map files from here.
    /// </summary>
    private string pathToCurrentExrMaps = string.Empty;
    /// <summary>
    /// Full path of the map now held in exrMaps. convertImageMath compares against it so it can
    /// skip reloading the same file for each image.
    /// </summary>
    private string loadedExrMapName = string.Empty;
    /// <summary>
    /// Set by execute and cleared when executeCoroutine finishes or aborts. Update reads it to keep
    /// the execute button off during a run.
    /// </summary>
    private bool isProcessing;
    /// <summary>
    /// Cached map matrix. Start creates it empty, because convertImageMath calls empty() on it
    /// before the first load.
    /// </summary>
    private Mat exrMaps;

    private IEnumerator downloadDataCoroutine()
    {
        Debug.Log("downloadDataCoroutine");
        // Clears any earlier download before fetching, so the zip always unpacks into a fresh
        // folder.
        deleteDownloadedData();

        var dropboxUrl = "https://www.dropbox.com/scl/fi/FILE_ID_PLACEHOLDER/2025-04-pfm.zip?rlkey=RLKEY_PLACEHOLDER&dl=1";
        var webserverUrl = "https://downloads.example/files/ixvatixConverter/2025-04-pfm.zip";

        const string password = "";
        // Picks either source with equal probability for each download.
        var updateUrl = Random.value < 0.5f ? webserverUrl : dropboxUrl;

        // The 20-character random name keeps a new download from colliding with a leftover
        // temporary zip in the .cache folder.
        var randomFileSuffix = ZipManager.generateRandomFileName(20);
        var tempZip = Path.Combine(
                Application.temporaryCachePath,
                ".cache",
                $"tmpdwn_{randomFileSuffix}.zip")
            .Replace('\\', '/');
        ImageLoader.ensureCachedPathsExist(tempZip);

        var downloadTextmesh = downloadDataButton.GetComponentInChildren<TextMeshProUGUI>();
        if (downloadTextmesh == null)
        {
            Debug.Log("Error buttonTMP textmesh.");
            yield break;
        }
        var originalButtonText = downloadTextmesh.text;
      
        // The handler streams the response into tempZip instead of keeping it in memory, which the
        // progress ratio below reads from.
        var downloadHandler = new DownloadProgressHandler(tempZip, false);
        var www = UnityWebRequest.Get(updateUrl);
        www.downloadHandler = downloadHandler;
        // UnityWebRequest.timeout is in seconds, so a download may take up to one hour.
        www.timeout = 3600;

        var operation = www.SendWebRequest();
        downloadDataButton.interactable = false;
        downloadTextmesh.text = "Starting...";

        while (!operation.isDone)
        {
            // The ratio is scaled to a whole percent by truncation; for example 0.437 shows as
            // 43%.
            var progress = (int)(downloadHandler.GetRatioFallback0() * 100f);
            downloadTextmesh.text = $"{progress}%";
            // Real-time waits keep the 0.1 second polling independent of Time.timeScale.
            yield return new WaitForSecondsRealtime(0.1f);
        }

        // On failure the button is restored and the partial zip removed. The other controls keep
        // the state set by deleteDownloadedData.
        if (www.result != UnityWebRequest.Result.Success)
        {
            Debug.Log($"Download failed: {www.error}");
            downloadTextmesh.text = originalButtonText;
            downloadDataButton.interactable = true;
            if (File.Exists(tempZip))
            {
                try
                {
                    File.Delete(tempZip);
                }
                catch (Exception ex)
                {
                    Debug.Log($"Failed to delete temporary zip file: {ex.Message}");
                }
            }
            www.Dispose();
        }

        else
        {
            // The request is released before the long extraction so its handler no longer holds
            // the zip file.
            operation = null;
            www.Dispose();
            www = null;
            downloadTextmesh.text = "Unzipping";

            var threadFinished = false;
            var debugString = string.Empty;
            var extractCounter = 0;
            Debug.Log($"downloadDataCoroutine. tempZipFile: {tempZip} pathToCurrentExrMaps: {this.pathToCurrentExrMaps}");
            // Extraction runs off the main thread. threadFinished is a captured local set through
            // the out parameter, and the loop below polls it once per frame.
            EZThread.ExecuteInBackground(() => {
                ZipManager.ExtractZipContentSpecificOutputFolder(tempZip, password, this.pathToCurrentExrMaps, ref debugString, ref extractCounter, out threadFinished);
            });
          
            var loopCounter = 0;
            // At 7500 frames, about two minutes at 60 fps, the wait is abandoned. The zip file is
            // still deleted, and the controls follow whether the maps folder holds files.
            const int maxLoop = 7500;
            var timedOut = false;
            while (!threadFinished)
            {
                yield return null;
           
                if (++loopCounter <= maxLoop)
                    continue;

                var lastTimestamp = Time.frameCount;
                Debug.Log($"{lastTimestamp} downloadDataCoroutine: Escaping loop extracting: {tempZip}");
                timedOut = true;
                break;
            }
            Debug.Log($"downloadDataCoroutine. debugString: {debugString}");

            if (File.Exists(tempZip))
            {
                try
                {
                    File.Delete(tempZip);
                }
                catch (Exception ex)
                {
                    Debug.Log($"Failed to delete temporary zip file: {ex.Message}");
                }
            }

            downloadTextmesh.text = originalButtonText;

            // If extraction finished, the controls are enabled without looking at the folder. Only
            // after a timeout does the folder content decide.
            updateIfExrMapsFolderExists(!timedOut || isChildDirectoryExistAndHasFiles(pathToCurrentExrMaps));
        }
    }

    /// <summary>
    /// Deletes the whole map root, not just the current set. If the folder is missing, the
    /// exception is logged and the controls are left unchanged.
    /// </summary>
    public void deleteDownloadedData()
    {
        try
        {
            Directory.Delete(pathToGalleryBaseImages, true);
            Debug.Log($"Directory and all its contents were deleted successfully: {pathToGalleryBaseImages}");
            updateIfExrMapsFolderExists(false);
        }
        catch (System.Exception err)
        {
            Debug.Log($"Failed to delete the directory: {err.Message}. {pathToGalleryBaseImages}. This can be okay if there was no exr map download.");
        }
    }

    /// <summary>
    /// Entry point for the download button. The coroutine runs on this component, so disabling or
    /// destroying it stops the download.
    /// </summary>
    public void downloadData() => StartCoroutine(downloadDataCoroutine());

    /// <summary>
    /// Yields once before starting so the disabled button state set in execute is drawn before the
    /// file scan blocks the frame.
    /// </summary>
    private IEnumerator executeCoroutine()
    {
        yield return null;
        var sw = new Stopwatch();
        sw.Start();
        executeButton.interactable = false;

        // Normalizes to forward slashes without a trailing one, for example "C:\\shots\\" becomes
        // "C:/shots".
        var path = pathInputfield.text.Replace('\\', '/').TrimEnd('/');
        Debug.Log($"executeCoroutine. path: {path}");

        FileHelper.getListOfFilesCaseInsensitive(path, out var listOfFiles);
        var listOfJpegImages = new List<string>();
        foreach (var file in listOfFiles)
        {
            // Only names ending in .jpg or .jpeg, in any case, are converted. The rest of the
            // listing is ignored.
            if (file.EndsWith(".jpg", StringComparison.OrdinalIgnoreCase) || file.EndsWith(".jpeg", StringComparison.InvariantCultureIgnoreCase))
                listOfJpegImages.Add(file.Replace('\\', '/'));
        }
        Debug.Log($"Found {listOfJpegImages.Count} images.");
        resultsTextMesh.text = $"Status: Found {listOfJpegImages.Count} images.";

        yield return null;
        // One temporary component is reused for every image to receive metadata. It is destroyed
        // only after a run that completes.
        var _currentImageBlueCat = gameObject.AddComponent<ImageBlueCat>();
        var text = string.Empty;
        for (var i = 0; i < listOfJpegImages.Count; i++)
        {
            // Both fields are cleared first so that an image without these tags cannot inherit the
            // values read from the previous image.
            _currentImageBlueCat.jpegCameraModel = _currentImageBlueCat.jpegLensModel = string.Empty;
            metadataInspector.LoadMetadataFromPath(listOfJpegImages[i], _currentImageBlueCat, false);
            if (string.IsNullOrEmpty(_currentImageBlueCat.jpegCameraModel))
            {
                // Any single image without a camera model, lens model or matching map ends the
                // whole batch. Images already written stay in /output.
                text = $"Did not find camera model for: {listOfJpegImages[i]}. Abort.";
                Debug.Log(text);
                resultsTextMesh.text = text;
                isProcessing = false;
                yield break;
            }

            if (string.IsNullOrEmpty(_currentImageBlueCat.jpegLensModel))
            {
                text = $"Did not find lens model for: {listOfJpegImages[i]}. Abort.";
                Debug.Log(text);
                resultsTextMesh.text = text;
                isProcessing = false;
                yield break;
            }

            // For example, camera "A" and lens "B" give the lookup key "A, B".
            var combinedCameraModelAndLens = $"{_currentImageBlueCat.jpegCameraModel}, {_currentImageBlueCat.jpegLensModel}";
            Debug.Log($"image[{i}]: {listOfJpegImages[i]}. combinedCameraModelAndLens: {combinedCameraModelAndLens}");

            var exrMap = getExrMapByModelAndLens(combinedCameraModelAndLens);
            if (string.IsNullOrEmpty(exrMap))
            {
                text = $"No exr map for {combinedCameraModelAndLens} ({listOfJpegImages[i]}). Abort.";
                Debug.Log(text);
                resultsTextMesh.text = text;
                isProcessing = false;
                yield break;
            }

            resultsTextMesh.text = $"Processing {i + 1} / {listOfJpegImages.Count}: {combinedCameraModelAndLens}";

            yield return null;
            // Images run one after another. Each one's conversion finishes before the next one's
            // metadata is read.
            yield return processImage(listOfJpegImages[i], exrMap);
        }

        Destroy(_currentImageBlueCat);
        // The execute button is not re-enabled here. Update turns it back on at its next periodic
        // check once isProcessing is false.
        isProcessing = false;
        sw.Stop();
        resultsTextMesh.text = $"Status: finished. Processed {listOfJpegImages.Count} files. Please find results in subfolder /output.";
        Debug.Log($"Processing {listOfJpegImages.Count} files took {(sw.ElapsedMilliseconds / 1000f).ToString()} sec.");
    }

    /// <summary>
    /// A missing map file skips only this image with a log entry, and the loop in executeCoroutine
    /// continues with the next one.
    /// </summary>
    private IEnumerator processImage(string imageFilename, string exrMap)
    {
        Debug.Log($"processImage. imageFilename: {imageFilename} exrMap: {exrMap}");
        var exrMapWithPath = pathToCurrentExrMaps.Replace("\\", "/").TrimEnd('/') + "/" + exrMap;
        if (!File.Exists(exrMapWithPath))
        {
            Debug.Log($"EXR map file not found: {exrMapWithPath}");
            yield break;
        }

        var directory = Path.GetDirectoryName(imageFilename.Replace("\\", "/"));
        if (directory == null)
            throw new InvalidOperationException("Invalid image path.");

        // Results go to an "output" folder next to each image under the same file name, so a
        // second run overwrites earlier results.
        var outputFolder = directory.Replace("\\", "/").TrimEnd('/') + "/output";
        if (!Directory.Exists(outputFolder))
        {
            try
            {
                // this may not return null as documented,
                // it may return a DirectoryInfo instance
                // which represents a directory that "already"
                // exists
                var dir = Directory.CreateDirectory(outputFolder);

                // as an additional check,
                // make sure that it does exist
                if (!dir.Exists)
                {
                    // for whatever reason, it doesn't exist,
                    // it wasn't created
                    Debug.Log($"Directory.CreateDirectory succeeded but '{outputFolder}' still doesn’t exist.");
                    yield break;
                }
            }
            catch (Exception ex)
            {
                Debug.Log($"Error creating '{outputFolder}': {ex.Message}");
                yield break;
            }
        }

        var name = Path.GetFileName(imageFilename.Replace("\\", "/"));
        var outputPath = outputFolder + "/" + name;
        Debug.Log($"outputFolder: {outputFolder} outputPath: {outputPath} exrMapWithPath: {exrMapWithPath}");
        yield return convertImageMath(imageFilename, outputPath, exrMapWithPath);
    }

    /// <summary>
    /// The order is: derive mask settings from the map file name, load or reuse the map, mask it if
    /// needed, load the image, remap, write, and then copy EXIF tags into the written file.
    /// </summary>
    private IEnumerator convertImageMath(string input, string output, string exrMapWithPath)
    {
        string exrMapName;
        try
        {
            exrMapName = Path.GetFileName(exrMapWithPath);
        }
        catch (Exception ex)
        {
            Debug.LogError($"Failed to extract EXR filename from path: {exrMapWithPath}  Exception: {ex.Message}");
            yield break;
        }

        // Determine erode setting and distance based on filename substring
        int erodeSetting;
        double distance;

        // Only map names containing "7.8" or "3.9" get an erode size and threshold. All other maps
        // are used without masking.
        if (exrMapName.Contains("7.8"))
        {
            erodeSetting = 4;
            distance = 0.01;
        }
        else if (exrMapName.Contains("3.9"))
        {
            erodeSetting = 5;
            distance = 0.01;
        }
        else
        {
            erodeSetting = 0;
            distance = 0.0;
        }

        // Load the EXR map only if it hasn't been loaded yet or if this map is different.
        if (exrMaps.empty() || loadedExrMapName != exrMapWithPath)
        {
            exrMaps.release();
            // IMREAD_ANYDEPTH keeps the float values of the map. Without it, imread converts to
            // 8-bit and the normalized coordinates are lost.
            exrMaps = Imgcodecs.imread(exrMapWithPath, Imgcodecs.IMREAD_ANYDEPTH | Imgcodecs.IMREAD_ANYCOLOR);

            if (exrMaps == null || exrMaps.empty())
            {
                Debug.LogError("Could not load EXR map: " + exrMapWithPath);
                yield break;
            }
            loadedExrMapName = exrMapWithPath; // Remember which file is loaded.
        }

        Debug.Log($"{exrMapName}.type = {getTypeString(exrMaps.type())} at {exrMaps.cols()}x{exrMaps.rows()}");
        // Erode operation
        if (erodeSetting > 0)
            exrMaps = binaryMaskFromExr5(exrMaps, erodeSetting, distance);

        // Load the image to remap
        var imageEXR = Imgcodecs.imread(input);
        var imageEXRName = Path.GetFileName(input);

        if (imageEXR == null || imageEXR.empty())
        {
            Debug.LogError("Could not load image: " + input);
            yield break;
        }

        Debug.Log($"{imageEXRName}.type = {getTypeString(imageEXR.type())} at {imageEXR.cols()}x{imageEXR.rows()}");
        Mat convertedImage = convert(imageEXR, exrMaps);

        bool success = Imgcodecs.imwrite(output, convertedImage);
        Debug.Log("imwrite " + output + " success: " + success);
        if (success)
            copyExifData(input, output);
    }

    /// <summary>
    /// Builds a mask from the per-pixel mean of the first three map channels: 1 where the mean
    /// exceeds threshold, otherwise 0. The mask is eroded with an erodeAmount-square kernel. In a
    /// clone of the map, pixels outside the eroded mask get channel 2 set to outputMin and channel
    /// 1 set to outputMax. convert reads these as coordinates outside the image, so those output
    /// pixels become black.
    /// </summary>
    private static Mat binaryMaskFromExr5(Mat input, int erodeAmount, double threshold, double outputMin = -0.1, double outputMax = 1.1)
    {
        var channels = new List<Mat>();
        Core.split(input, channels);

        // sum the first 3 channels
        var m = new Mat();
        Core.add(channels[0], channels[1], m);
        Core.add(m, channels[2], m);
        Core.divide(m, new Scalar(3), m);

        var thd = new Mat();
        Imgproc.threshold(m, thd, threshold, 1, Imgproc.THRESH_BINARY);
        // Erode works on this 8-bit mask, so values of 1 stay 1 and values of 0 stay 0.
        thd.convertTo(thd, CvType.CV_8U);

        var kernel = Imgproc.getStructuringElement(Imgproc.MORPH_RECT, new Size(erodeAmount, erodeAmount));
        var eroded = new Mat();
        Imgproc.erode(thd, eroded, kernel);

        Mat clone = input.clone();
        // Per-pixel get and put walk the full map in managed code, which is slow for large maps
        // but leaves unmasked pixels untouched.
        for (int row = 0; row < eroded.rows(); row++)
            for (int col = 0; col < eroded.cols(); col++)
                if (eroded.get(row, col)[0] == 0)
                {
                    double[] toSet = clone.get(row, col);
                    toSet[2] = outputMin;
                    toSet[1] = outputMax;
                    clone.put(row, col, toSet);
                }
        return clone;
    }

    /// <summary>
    /// Channel 2, which is red in OpenCV's BGR order, holds normalized x and channel 1 holds
    /// normalized y, both in image fractions. The output takes the size of the map, not of the
    /// image.
    /// </summary>
    private static Mat convert(Mat image, Mat maps)
    {
        int rows = image.rows();
        int cols = image.cols();

        var channels = new List<Mat>();
        Core.split(maps, channels);
        var mapXNormalized = channels[2];
        var mapYNormalized = channels[1];

        // scale normalized x coordinates to pixel columns
        var mapX = new Mat();
        // Scaling uses the photo's width, so one map serves any resolution. For example, x 0.5 at
        // 2000 columns gives column 999.5.
        Core.multiply(mapXNormalized, new Scalar(cols - 1), mapX);

        // flip normalized y coordinates and scale them to pixel rows
        var ones = Mat.ones(mapYNormalized.size(), mapYNormalized.type());
        var invertedY = new Mat();
        Core.subtract(ones, mapYNormalized, invertedY);
        var mapY = new Mat();
        // y is measured upward, so it is flipped. For example, y 0.25 at 1000 rows gives (1 -
        // 0.25) * 999 = 749.25. A masked value of 1.1 gives a negative row.
        Core.multiply(invertedY, new Scalar(rows - 1), mapY);

        mapX.convertTo(mapX, CvType.CV_32F);
        mapY.convertTo(mapY, CvType.CV_32F);

        var result = new Mat();
        // Coordinates outside the image read the constant black border, and fractional positions
        // are interpolated with Lanczos over 8x8 pixels.
        Imgproc.remap(image, result, mapX, mapY, Imgproc.INTER_LANCZOS4, Core.BORDER_CONSTANT, new Scalar(0, 0, 0));
        return result;
    }

    /// <summary>
    /// Decodes an OpenCV type code for logging. For example, 21 gives depth 21 &amp; 7 = 5, which
    /// is 32F, and channels 1 + (21 &gt;&gt; 3) = 3, which yields "32FC3".
    /// </summary>
    private static string getTypeString(int depth)
    {
        // Extract the base depth type (lower 3 bits)
        byte baseType = (byte)(depth & 0x7);
        // Extract the number of channels (shift right by 3 and add 1 because indexing is 0-based)
        byte channels = (byte)(1 + (depth >> 3));

        string baseTypeStr;
        switch (baseType)
        {
            case 0: baseTypeStr = "8U"; break;
            case 1: baseTypeStr = "8S"; break;
            case 2: baseTypeStr = "16U"; break;
            case 3: baseTypeStr = "16S"; break;
            case 4: baseTypeStr = "32S"; break;
            case 5: baseTypeStr = "32F"; break;
            case 6: baseTypeStr = "64F"; break;
            default: baseTypeStr = "User"; break;
        }

        // Concatenate the type string and number of channels (e.g. "8UC3")
        return baseTypeStr + "C" + channels;
    }


    /// <summary>
    /// Reads tags from the source and writes them into the already written output file, then saves
    /// over it. Any failure is logged and leaves the image without copied metadata.
    /// </summary>
    private void copyExifData(string source, string destination)
    {
        try
        {
            var aSourceImageFile = ImageFile.FromFile(source);
            var aDestinationImageFile = ImageFile.FromFile(destination);

            var properties = aSourceImageFile.Properties.ToList();
            for (var i = 0; i < properties.Count; i++)
            {
                var indexProperty = properties[i];
                var indexPropertyIFD = indexProperty.IFD;
                // Only the zeroth, EXIF and GPS IFDs are handled. Properties from any other IFD
                // are skipped.
                switch (indexPropertyIFD)
                {
                    case IFD.Zeroth:
                        {
                            if (MinimalExifToCopy.Contains(indexProperty.Tag))
                                SetEntryIfAvailable(indexProperty, aDestinationImageFile);
                            break;
                        }
                    case IFD.EXIF:
                        {
                            if (ExtendedExifToCopy.Contains(indexProperty.Tag))
                                SetEntryIfAvailable(indexProperty, aDestinationImageFile);
                            break;
                        }
                    case IFD.GPS:
                        {
                            // Every GPS tag is copied with no filter list.
                            SetEntryIfAvailable(indexProperty, aDestinationImageFile);
                            break;
                        }
                }
            }

            aDestinationImageFile.Save(destination);
        }
        catch (Exception ex)
        {
            Debug.Log($"Error copyExifData: {ex.Message}");
        }
    }

    /// <summary>
    /// Skips the copy when the destination has no property collection.
    /// </summary>
    private void SetEntryIfAvailable(ExifProperty entry, ImageFile f)
    {
        var properties = f.Properties;
        if (properties == null)
            return;

        SetEntryIfAvailable(properties, entry);
    }
    /// <summary>
    /// Chooses the typed Set overload from the runtime type of the value. A value of any type not
    /// listed here falls to default and is dropped without a log entry.
    /// </summary>
    private void SetEntryIfAvailable(ExifPropertyCollection<ExifProperty> properties, ExifProperty entry)
    {
        try
        {
            switch (entry.Value)
            {
                case DateTime dateTimeValue:
                    properties.Set(entry.Tag, dateTimeValue);
                    break;
                case float floatValue:
                    properties.Set(entry.Tag, floatValue);
                    break;
                case int intValue:
                    properties.Set(entry.Tag, intValue);
                    break;
                case ushort ushortValue:
                    properties.Set(entry.Tag, ushortValue);
                    break;
                case string stringValue:
                    properties.Set(entry.Tag, stringValue);
                    break;
                case GPSLatitudeRef latRef:
                    properties.Set(entry.Tag, latRef);
                    break;
                case GPSLongitudeRef longRef:
                    properties.Set(entry.Tag, longRef);
                    break;
                case GPSAltitudeRef altRef:
                    properties.Set(entry.Tag, altRef);
                    break;
                case MathEx.UFraction32 ufraction32Value:
                    // Unsigned rationals are wrapped in ExifURational entries and added as whole
                    // properties, since there is no typed Set case for them here.
                    var uRationalEntry = new ExifURational(entry.Tag, ufraction32Value);
                    properties.Set(uRationalEntry);
                    break;
                case MathEx.UFraction32[] ufraction32ArrayValue:
                    var uRationalArrayEntry = new ExifURationalArray(entry.Tag, ufraction32ArrayValue);
                    properties.Set(uRationalArrayEntry);
                    break;
                default:
                    break;
            }
        }
        catch (Exception e)
        {
            Debug.Log($"Error adding property: {e.Message}");
        }
    }

    /// <summary>
    /// Does nothing for an empty or nonexistent path.
    /// </summary>
    public void openFolder()
    {
        var path = pathInputfield.text;
        if (string.IsNullOrEmpty(path))
            return;
        if (!Directory.Exists(path))
            return;

        // Replace all backslashes with slashes.
        path = path.Replace("\\", "/");

        try
        {
            Debug.Log("openFolder. Calling Process.Start to: " + path);
            // Passes the folder to the "open" command as one quoted argument, with any embedded
            // double quotes escaped.
            Process.Start("open", "\"" + path.Replace("\"", "\\\"") + "\"");
        }
        catch (System.Exception ex)
        {
            Debug.Log("openFolder. Error starting process explorer.exe at " + path + ": " + ex.Message);

        }
    }
    /// <summary>
    /// Builds the cache paths, sets the initial control states from the maps folder, restores the
    /// last chosen folder and creates the empty map matrix.
    /// </summary>
    private void Start()
    {
        var cachePath = Application.temporaryCachePath;
        pathToGalleryBaseImages = cachePath + "/" + ixvatixConverterPath + "/" + exrMapsPath;
        pathToCurrentExrMaps = pathToGalleryBaseImages + "/" + exrMapsPathThisVersion;
        var isChildDirectoryRegularFile = isChildDirectoryExistAndHasFiles(pathToCurrentExrMaps);
        Debug.Log($"ixvatixConverter. Folder for EXR maps: {pathToCurrentExrMaps}. Exists: {isChildDirectoryRegularFile}");
        updateIfExrMapsFolderExists(isChildDirectoryRegularFile);

        // A stored folder that no longer exists is ignored, leaving the field as it was.
        var currentlySelectedPath = PlayerPrefs.GetString(LOCAL_LENSES_CAMERA_FOLDER_PATH_KEY, "empty");
        if (currentlySelectedPath != "empty" &&
            Directory.Exists(currentlySelectedPath))
            pathInputfield.text = currentlySelectedPath;

        // Allow opening the folder if the stored one still exists.
        if (Directory.Exists(pathInputfield.text))
            openFolderButton.interactable = true;

        exrMaps = new Mat();
    }

    public void browse()
    {
        // An empty result means the dialog was cancelled.
        string path = FileBrowser.Instance.OpenSingleFolder("Select Folder", "");

        if (!string.IsNullOrEmpty(path))
        {
            Debug.Log($"Folder selected: {path}");
            processSelectedFolder(path);
        }
        else
        {
            Debug.Log("Folder selection was cancelled.");
        }
    }

    /// <summary>
    /// The normalized path is shown in the input field and saved to PlayerPrefs, so Start can
    /// restore it next time.
    /// </summary>
    private void processSelectedFolder(string path)
    {
        Debug.Log($"Processing folder: {path}");

        // Remove trailing slashes.
        path = path.Replace('\\', '/');
        path = path.TrimEnd('/');

        pathInputfield.text = path;
        PlayerPrefs.SetString(LOCAL_LENSES_CAMERA_FOLDER_PATH_KEY, path);
    }

    /// <summary>
    /// The download button is always the opposite of the others, so downloading is offered only
    /// while no maps are present. The open-folder button is left to Update and Start.
    /// </summary>
    private void updateIfExrMapsFolderExists(bool enable)
    {
        downloadDataButton.interactable = !enable;
        deleteDownloadedDataButton.interactable = enable;
        browseButton.interactable = enable;
        executeButton.interactable = enable;
        pathInputfield.interactable = enable;
        if (enable)
        {
            resultsTextMesh.enabled = true;
            resultsTextMesh.text = "Status: ready";
        }
        else
            resultsTextMesh.enabled = false;
    }
    /// <summary>
    /// Counts any entry, including an empty subfolder, as having files.
    /// </summary>
    private bool isChildDirectoryExistAndHasFiles(string folderPath)
    {
        if (!Directory.Exists(folderPath))
            return false;
        return Directory.EnumerateFileSystemEntries(folderPath).Any();
    }

    /// <summary>
    /// An empty path disables both buttons on every frame. A non-empty path is checked only on
    /// frames 1, 101, 201 and so on, to limit disk checks.
    /// </summary>
    private void Update()
    {
        if (string.IsNullOrEmpty(pathInputfield.text))
        {
            executeButton.interactable = false;
            openFolderButton.interactable = false;
        }
        else
        {
            // Check every 100 frames if the path exists
            if (Time.frameCount % 100 == 1)
            {
                if (Directory.Exists(pathInputfield.text))
                {
                    // The execute button is enabled only when no run is active and the maps folder
                    // has entries.
                    if (!isProcessing && isChildDirectoryExistAndHasFiles(pathToCurrentExrMaps))
                        executeButton.interactable = true;
                    else
                        executeButton.interactable = false;

                    openFolderButton.interactable = true;
                }
                else
                {
                    executeButton.interactable = false;
                    openFolderButton.interactable = false;
                }
            }
        }
    }

    /// <summary>
    /// The isProcessing guard ignores repeated clicks while a run is active.
    /// </summary>
    public void execute()
    {
        if (isProcessing)
            return;
        isProcessing = true;
        executeButton.interactable = false;
        Debug.Log($"{Time.frameCount} execute. Set executeButton.interactable to: {executeButton.interactable}");
        StartCoroutine(executeCoroutine());
    }

    /// <summary>
    /// Returns null when there is no entry for the key. executeCoroutine treats that as an abort.
    /// </summary>
    private static string getExrMapByModelAndLens(string k)
    {
        if (modelLensToExrMap.TryGetValue(k, out var v))
            return v;
        return null;
    }
}
