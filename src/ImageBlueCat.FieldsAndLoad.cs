/*
 * Holds one image's settings and metadata: file locations, audio tracks and their volume scales,
 * EXIF and GPS text, capture time parts, display toggles and phobia lists. isFlatFormat and is360
 * sort the imageFormat value into flat and 360 groups. Load reads a descriptor file whole and
 * passes its text to fillInformationFromBlueCatFile, which fills these fields.
 * ShowInExplorerOnClick opens the folder that holds imageURL with the "open" command.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

public partial class ImageBlueCat : MonoBehaviour {

	public string imageName = string.Empty;
	public string originalURL = string.Empty;
	public string imageURL = string.Empty;
	public string depthImageURL = string.Empty;
	public string imageThumbURL = string.Empty;
	public string imageThumbMediumURL = string.Empty;
	public string audioBackgroundFile = string.Empty;
	public string audioBackgroundFileOriginal = string.Empty;
	public bool loopAudioBackground = true;
	public string audioVoiceOverFile = string.Empty;
	public float scaleAudioBackgroundVolume = 0.1f;
	public float scaleAudioVoiceOverVolume = 0.2f;
	public Vector2 imageResolution = new Vector2 (0f, 0f);
	public Color imageEnvironmentEffectColor = new Color (1.0f, 1.0f, 1.0f);
	public string description = string.Empty;
	public string metaData = string.Empty;
	public string copyright = string.Empty;
	
	public bool showGPS = true;
	public bool showExif = true;
	public bool showDate = true;
	public bool showTime = true;
	
	/// <summary>
	/// These two default to the text "empty" rather than an empty string, so a test for a missing
	/// date has to compare with that text.
	/// </summary>
	public string jpegDateTime = "empty";	
	public string jpegDateTimeOriginal = "empty";

	public string aesPassword = string.Empty;
	public string aesInitVector = string.Empty;

	public Vector3 gpsLongLatAltitude = new Vector3 (0f, 0f, 0f);
	public Vector3 gpsLatLongAltitude = new Vector3 (0f, 0f, 0f);

	public float blendScale = 1f;
	
	public List<ImageIcon> icons = new List<ImageIcon>();
	
	/// <summary>
	/// Each capture time part starts at -1, a value no real second, minute, hour, day, month or
	/// year takes, so -1 marks a part that was never set.
	/// </summary>
	public int captureTimeSecond = -1;
	public int captureTimeMinute = -1;
	public int captureTimeHour = -1;
	public int captureTimeDay = -1;
	public int captureTimeMonth = -1;
	public int captureTimeYear = -1;

	public string jpegCameraMake = String.Empty;
	public string jpegCameraModel = String.Empty;
	public string jpegLensModel = String.Empty;
	public string jpegExposureTime = String.Empty;
	public string jpegFNumber = String.Empty;
	public string jpegISO = String.Empty;
	public string jpegFocalLength = String.Empty;
	public string jpegGPSLatitudeRef = String.Empty;
	public string jpegGPSLongitudeRef = String.Empty;
	public string jpegGPSDate = String.Empty;
	public string jpegGPSTime = String.Empty;
	
	public bool imageTimelineActive = true;
	public List<NamedRect> phobiaElements = new List<NamedRect>();
	public List<string> backgroundPhobiaElements = new List<string>();	
	public List<string> voiceOverPhobiaElements = new List<string>();

	/// <summary>
	/// Returns true only for the six Regular_ values listed (mono, 3D, 3D half, anaglyph, top-down
	/// and top-down half); any other format gives false.
	/// </summary>
	public bool isFlatFormat()
	{
		if (imageFormat == ImageFormat.Regular_mono)
			return true;
		if (imageFormat == ImageFormat.Regular_3D)
			return true;
		if (imageFormat == ImageFormat.Regular_3D_half || imageFormat == ImageFormat.Regular_3D_anaglyph || imageFormat == ImageFormat.Regular_3D_top_down || imageFormat == ImageFormat.Regular_3D_top_down_half)
			return true;
		return false;
	}

	/// <summary>
	/// Returns true for the ten listed values, six mono and four stereo; a format in neither this
	/// list nor isFlatFormat's gives false from both methods.
	/// </summary>
	public bool is360()
	{
		if (imageFormat == ImageFormat.VR_360_mono)
			return true;
		if (imageFormat == ImageFormat.VR_360_mono_cubemap)
			return true;
		if (imageFormat == ImageFormat.VR_360_mono_fisheye_left_right)
			return true;
		if (imageFormat == ImageFormat.VR_360_mono_fisheye_top_down)
			return true;
		if (imageFormat == ImageFormat.VR_360_mono_INSP_left_right)
			return true;
		if (imageFormat == ImageFormat.VR_360_mono_fisheye_two_files)
			return true;

		if (imageFormat == ImageFormat.VR_360_stereo_left_right)
			return true;
		if (imageFormat == ImageFormat.VR_360_stereo_top_down)
			return true;
		if (imageFormat == ImageFormat.VR_360_stereo_VR_DOT_JPG_left_right)
			return true;
		if (imageFormat == ImageFormat.VR_360_stereo_cubemap)
			return true;
        return false;
	}

	public void Load(string url)
	{
		string directoryName = Path.GetDirectoryName (url);
		try {
			// FileShare.ReadWrite lets the descriptor be opened even while another process holds
			// it open for writing.
			using (FileStream fs = new FileStream (url, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
				using (StreamReader sr = new StreamReader (fs)) {
					string fileContents = sr.ReadToEnd ();
					// The whole file is read into memory before parsing; any exception thrown
					// during parsing is logged by the final catch and never reaches the caller.
					// The descriptor holds every phobia region, so those of the sidecar read before go.
					phobiaElements.Clear ();
					fillInformationFromBlueCatFile (fileContents,"");
				}
			}
		} catch (System.IO.IOException ex) {
			// Nothing is rethrown, so a missing, locked or unreadable file leaves every field as
			// it was, and the caller cannot tell that loading failed.
			Debug.Log ("Load. IOException for " + url + " " + ex.Message);
		} catch (UnauthorizedAccessException ex) {
			Debug.Log ("Load. UnauthorizedAccessException for " + url + " " + ex.Message);
		} catch (Exception ex){
			Debug.Log ("Load. Exception for " + url + " " + ex.Message);
		}
	}

	public void ShowInExplorerOnClick()
	{
		if (!string.IsNullOrEmpty (imageURL)) {
			try  {					
				// The backslash replacement is stored back into imageURL, so the field keeps
				// forward slashes after this call.
				imageURL = imageURL.Replace("\\", "/");
				string fileDirectory = Path.GetDirectoryName(imageURL.Trim());
				string fileName = Path.GetFileName(imageURL.Trim());
				if (Directory.Exists(fileDirectory)){
					// The folder path is wrapped in quotes so a path containing spaces reaches
					// open as a single argument.
					System.Diagnostics.Process.Start("open", "\"" + fileDirectory + "\"");
				}
				else {
					// A missing folder is only logged; nothing is opened and no error reaches the
					// caller.
					Debug.Log ("ShowInExplorerOnClick. Path does NOT exist.");
				}

			} catch (Exception ex){
				Debug.Log ("ShowInExplorerOnClick failed getting directoryName: " + ex.ToString () + " for " + imageURL);
			}
		}
	}

}
