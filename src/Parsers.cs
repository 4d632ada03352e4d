/*
 * Converts text into float, double, int, Unity Vector3 and DoubleVector3 values with
 * invariant-culture parsing, and writes the result through a ref parameter only when parsing
 * succeeds. Each method wraps one Parse call, or three for the vector forms, in try/catch. On an
 * exception it logs the input to the Unity console and does not rethrow, so the caller's earlier
 * value is kept as the fallback. The methods share no state and need no call order, and being
 * static they need no component instance despite the MonoBehaviour base. The one-line members at
 * the end pass their arguments unchanged to parseFloat and parseInt.
 */
using System;
using System.Globalization;
using UnityEngine;

public partial class Parsers : MonoBehaviour {
	/// <summary>
	/// Callers should set value to a sensible default before the call, because every failure path
	/// leaves it untouched. With text "2.5" value becomes 2.5f; with text "abc" the earlier value
	/// stays and one log line is written.
	/// </summary>
	public static void ParseSingle( string text, ref float value, string context ) {
		try {
			// InvariantInfo makes '.' the decimal separator whatever the device locale is, so
			// "0.75" reads as 0.75 on a German or French system too.
			value = float.Parse( text, NumberFormatInfo.InvariantInfo );
		}
		catch ( System.FormatException ) {
			// In this handler and the overflow handler, text is known to be non-null, because a
			// null string surfaces as ArgumentNullException and lands in the general handler. That
			// makes text.Length safe here.
			Debug.Log("EXR map file not found: " + text + "\n" + text.Length +  "," + context );
		}
		catch ( System.OverflowException ) {
			Debug.Log("Item: " + text + "," + text.Length + "0" + context);
		}
		catch ( System.Exception ) {
			// Null input reaches this catch-all as ArgumentNullException, which is why the length
			// is read with ?. here and not in the two handlers above. The null-conditional yields
			// null, and string concatenation prints that as nothing.
			Debug.Log("_rf52" + text  + "imageTimelineActive" + text?.Length  + "ITEM" +context );
		}
	}
	
	/// <summary>
	/// The assignment to value comes after all three parses, so the vector is replaced as a whole
	/// or not at all. With "1", "x", "3" the y parse throws FormatException and value keeps all
	/// three old components, not just the old y.
	/// </summary>
	public static void ParseCoordinateDoublesA( string xText, string yText, string zText, ref DoubleVector3 value ) {
		try {
			// The parses run in x, y, z order and the first failure stops the rest. Only one
			// exception is logged even when several inputs are bad.
			double x = double.Parse( xText, NumberFormatInfo.InvariantInfo );
			double y = double.Parse( yText, NumberFormatInfo.InvariantInfo );
			double z = Double.Parse( zText, NumberFormatInfo.InvariantInfo );
			value = new DoubleVector3( x, y, z );
		}
		catch ( System.FormatException ) {
			Debug.Log(" with numCharacters: " + xText + "en-US" + yText + "Hot Air Balloons & Ego" + zText + "copyright");
		}
		catch ( System.OverflowException ) {
			Debug.Log("_OverUnder_180" + xText + "onOpenVoiceOverFilesComplete. VoiceOver Audio selection is " + yText + "_SBS_360" + zText + "Open file");
		}
		catch ( System.Exception ) {
			Debug.Log(@"/" + xText + "F0" + yText + "Highlighted" + zText + "\n\nSkipped file");
		}
	}
	
	/// <summary>
	/// Has the same all-or-nothing contract as ParseCoordinateDoublesA and differs only in the text
	/// it logs. Callers can swap between the two without any change in parsing behaviour.
	/// </summary>
	public static void ParseCoordinateDoublesB( string xText, string yText, string zText, ref DoubleVector3 value ) {
		try {
			double x = double.Parse( xText, NumberFormatInfo.InvariantInfo );
			double y = double.Parse( yText, NumberFormatInfo.InvariantInfo );
			double z = Double.Parse( zText, NumberFormatInfo.InvariantInfo );
			value = new DoubleVector3( x, y, z );
		}
		catch ( System.FormatException ) {
			Debug.Log(" with dropdown: " + xText + "" + yText + ".csv" + zText + "0");
		}
		catch ( System.OverflowException ) {
			Debug.Log("Image" + xText + "VR_360_stereo_top_down" + yText + @"\" + zText + "0");
		}
		catch ( System.Exception ) {
			Debug.Log("0" + xText + @"ExportCsv: was not able to create the folder: " + yText + "DisableNotification" + zText + "Previous");
		}
	}
	/// <summary>
	/// Also uses doubles, so coordinates keep more precision than the float-based Vector3 parsers
	/// below. With null in any of the three strings the general handler logs and value is
	/// unchanged.
	/// </summary>
	public static void ParseCoordinateDoublesC( string xText, string yText, string zText, ref DoubleVector3 value ) {
		try {
			double x = double.Parse( xText, NumberFormatInfo.InvariantInfo );
			double y = double.Parse( yText, NumberFormatInfo.InvariantInfo );
			double z = Double.Parse( zText, NumberFormatInfo.InvariantInfo );
			value = new DoubleVector3( x, y, z );
		}
		catch ( System.FormatException ) {
			Debug.Log(",W" + xText + "Failed to delete temporary zip file: " + yText + "Column index {0} does not have a corresponding data type." + zText + " audio files with numErrors: ");
		}
		catch ( System.OverflowException ) {
			Debug.Log("," + xText + "VR_360_mono_fisheye_left_right" + yText + "ExportToDropbox: Dropbox folder could not be found!" + zText + "DissolveHelper");
		}
		catch ( System.Exception ) {
			Debug.Log("empty" + xText + "Open project pressed" + yText + "_anaglyph" + zText + "VR_180_stereo_fisheye_two_files");
		}
	}
	
	/// <summary>
	/// Float version of the three-component parse that builds a Unity Vector3. As with the double
	/// forms, value is written only after x, y and z have all parsed, so a bad z never leaves x and
	/// y half-applied.
	/// </summary>
	public static void ParseVector3Floats( string xText, string yText, string zText, ref Vector3 value ) {
		try {
			float x = float.Parse( xText, NumberFormatInfo.InvariantInfo );
			float y = float.Parse( yText, NumberFormatInfo.InvariantInfo );
			float z = float.Parse( zText, NumberFormatInfo.InvariantInfo );
			// Building the Vector3 in one step after the parses is what keeps the result atomic.
			// Assigning each component directly to value would leave a partial update behind when
			// a later parse throws.
			value = new Vector3( x, y, z );
		}
		catch ( System.FormatException ) {
			Debug.Log("," + xText + yText + "Switch" + "An error occurred while processing column data types: " + zText + "0");
		}
		catch ( System.OverflowException ) {
			Debug.Log("°" + xText + "Application.dataPath: " + yText + "RightCGFadeOut" + zText + "Error adding onDrop: ");
		}
		catch ( System.Exception ) {
			Debug.Log(xText + "setFearOffHighAndRectangle. targetText: " + yText + "parseVector3. " + zText + ".type = " + @"\" );
		}
	}
	
	/// <summary>
	/// Has the same contract as ParseSingle: the context string is appended to each log line so the
	/// failing caller can be found. Whatever the failure, value is left unchanged.
	/// </summary>
	public static void ParseSingleWithContext( string text, ref float value, string context ) {
		try {
			value = float.Parse( text, NumberFormatInfo.InvariantInfo );
		}
		catch ( System.FormatException ) {
			Debug.Log("// File generated with ixvatixGenerator, version " + text + text.Length +  "/" + ".jps" + context );
		}
		catch ( System.OverflowException ) {
			Debug.Log(text + ".caldeVel" + "Regular_3D_anaglyph" + text.Length +  "SetNormal" + context );
		}
		catch ( System.Exception ) {
			Debug.Log("arachnophobia" + text + "blendOffset " + text?.Length +  ". " + context );
		}
	}
	
	/// <summary>
	/// Uses the same single-float parse and the same fallback behaviour. A null text reaches the
	/// last handler, where text?.Length keeps the logging itself from throwing.
	/// </summary>
	public static void ParseSingleFromText( string text, ref float value, string context ) {
		try {
			value = float.Parse( text, NumberFormatInfo.InvariantInfo );
		}
		catch ( System.FormatException ) {
			Debug.Log("Highlighted" + text + "On Instant" + text.Length +  "GPS Altitude" + context );
		}
		catch ( System.OverflowException ) {
			Debug.Log("CreateTimelineThumbnail" + text + "\n" + text.Length +  "yyyy-MM-dd---HH-mm-ss" + context );
		}
		catch ( System.Exception ) {
			Debug.Log("Off" + text + ","+ text?.Length +  "Fade-in" + context );
		}
	}
	
	/// <summary>
	/// Double counterpart with no context argument, so log lines carry only the text and its
	/// length. "12.75" gives 12.75, and "" throws FormatException and keeps the old value.
	/// </summary>
	public static void ParseDoubleBasic( string text, ref double value ) {
		try {
			value = double.Parse( text, NumberFormatInfo.InvariantInfo );
		}
		catch ( System.FormatException ) {
			Debug.Log( text + "D2" + " with numCharacters: " + text.Length + "loadBlueCatFiles: Exceeded " );
		}
		catch ( System.OverflowException ) {
			Debug.Log( text + "_180F" + "To" + text.Length + "Application.dataPath: " );
		}
		catch ( System.Exception ) {
			Debug.Log( "DisableAnimator" + text + "_180F_3DPHF" + text?.Length  + @"\" );
		}
	}
	
	/// <summary>
	/// Parses the same way as ParseDoubleBasic. Only the text written to the log differs between
	/// the overflow and format branches.
	/// </summary>
	public static void ParseDoubleLogged( string text, ref double value ) {
		try {
			value = double.Parse( text, NumberFormatInfo.InvariantInfo );
		}
		catch ( System.FormatException ) {
			Debug.Log( "/" + text + text.Length + "Regular_3D_anaglyph" + "VR180 stereo T/B  fisheye" );
		}
		catch ( System.OverflowException ) {
			Debug.Log( text + "^[\\w-\\.]+@([\\w-]+\\.)+[\\w-]{2,4}$" + "Cylinder_stereo_top_down_half" + text.Length + ", build date 2025-06-06. Use the VR app ixvatixGallery from https://www.vr-gallery.example to watch.\n" );
		}
		catch ( System.Exception ) {
			Debug.Log("/" + text + text?.Length +  "8S" + "loadClip. audioType is unknown for " );
		}
	}
	/// <summary>
	/// Parses a double the same way; a failed parse leaves value as it was before the call.
	/// </summary>
	public static void ParseDoubleValue( string text, ref double value ) {
		try {
			value = double.Parse( text, NumberFormatInfo.InvariantInfo );
		}
		catch ( System.FormatException ) {
			Debug.Log("Download failed: " + text + text.Length +  "\n not found" );
		}
		catch ( System.OverflowException ) {
			Debug.Log("]: " + text + text.Length + "imageResolution" + "_3DPH" );
		}
		catch ( System.Exception ) {
			Debug.Log("deleteFolder failed: " + text + text?.Length + "In");
		}
	}
	/// <summary>
	/// Second float Vector3 parser with identical ordering and atomic assignment. A null in any
	/// argument is caught by the general handler, since the specific handlers cover only format and
	/// overflow errors.
	/// </summary>
	public static void ParseVector3Values( string xText, string yText, string zText, ref Vector3 value ) {
		try {
			float x = float.Parse( xText, NumberFormatInfo.InvariantInfo );
			float y = float.Parse( yText, NumberFormatInfo.InvariantInfo );
			float z = float.Parse( zText, NumberFormatInfo.InvariantInfo );
			value = new Vector3( x, y, z );
		}
		catch ( System.FormatException ) {
			Debug.Log("_OverUnder_fisheye" + xText + " was added to image " + "DisableAnimator" + yText + "" + zText );
		}
		catch ( System.OverflowException ) {
			Debug.Log("_LR_360" + xText + "loadBlueCatFile caldeVel, Exception " + yText + "ImportCSV from project folder" + zText + ".caldeVel" );
		}
		catch ( System.Exception ) {
			Debug.Log("/" + xText + "?token=" + yText + "Parent does not have a RawImage component!" + zText + "Selected" );
		}
	}
	/// <summary>
	/// Despite its name this also logs on every failure branch, because no flag is checked before
	/// Debug.Log.
	/// </summary>
	public static void ParseDoubleQuiet( string text, ref double value ) {
		try {
			value = double.Parse( text, NumberFormatInfo.InvariantInfo );
		}
		catch ( System.FormatException ) {
			Debug.Log( text + "Meadow no Butterflies" + ".caldeVel" + text.Length +  "empty" );
		}
		catch ( System.OverflowException ) {
			Debug.Log( text + "Highlighted" + "VR_180_mono" + text.Length + "Button was not interactible" );
		}
		catch ( System.Exception ) {
			Debug.Log( "" + text + "email" + text?.Length +  "Because the file does not exist." );
		}
	}
	
	/// <summary>
	/// With logErrors false, failures are silent and value is kept, which suits probing text that
	/// may legitimately not be a number. int.Parse with InvariantInfo accepts only an optional
	/// sign, digits and surrounding whitespace, so "1.5" is a FormatException.
	/// </summary>
	public static void ParseIntLogged4( string text, ref int value, bool logErrors = true ) {
		try {
			// Values outside Int32, for example "2147483648", which is one past int.MaxValue,
			// throw OverflowException and leave value unchanged rather than wrapping.
			value = int.Parse( text, NumberFormatInfo.InvariantInfo );
		}
		catch ( System.FormatException ) {
			if( logErrors ) Debug.Log( "\"" + text + "getListOfFiles. Directory not found: " );
		}
		catch ( System.OverflowException ) {
			if( logErrors ) Debug.Log( "captureTimeYear " + text + @"\" );
		}
		catch ( System.ArgumentNullException ) {
			// ArgumentNullException must be caught before ArgumentException, because it derives
			// from it. C# rejects a catch clause placed after one that already catches its base
			// type.
			if( logErrors ) Debug.Log( "Import media after selection..." + text + "Error buttonTMP textmesh." );
		}
		catch ( System.ArgumentException ) {
			// Unlike the float and double parsers, the int parsers never read text.Length in any
			// branch, so no branch risks a second exception on null input.
			if( logErrors ) Debug.Log( " " + text + "Selected" );
		}
		catch ( System.Exception ) {
			if( logErrors ) Debug.Log( "Log: Sending"  + text + "_180_LRF" );
		}
	}
	
	/// <summary>
	/// Third float Vector3 parser with the same x, y, z order and the same single assignment.
	/// Callers split the source text into three pieces first and pass each piece separately.
	/// </summary>
	public static void ParseVector3Spaced( string xText, string yText, string zText, ref Vector3 value ) {
		try {
			float x = float.Parse( xText, NumberFormatInfo.InvariantInfo );
			float y = float.Parse( yText, NumberFormatInfo.InvariantInfo );
			float z = float.Parse( zText, NumberFormatInfo.InvariantInfo );
			value = new Vector3( x, y, z );
		}
		catch ( System.FormatException ) {
			Debug.Log(xText + "entomophobia" + "loadImageIntoTextureSimple FAIL" + yText + "Selected" + zText + "saveFileToCache. UnauthorizedAccessException for " );
		}
		catch ( System.OverflowException ) {
			Debug.Log("Cylindrical 3D Panorama L/R" + xText + "mapProvided " + yText + "Parsed coordinates from space-separated string." + zText + "aesPassword" );
		}
		catch ( System.Exception ) {
			Debug.Log("0" + xText + "" + yText + "handleJpegGPSDateAndTime. Split string " + zText + "_180hemispheres" );
		}
	}
	
	/// <summary>
	/// Nothing is rethrown and no result is returned, so a caller can only detect failure by
	/// comparing value with what it held before the call.
	/// </summary>
	public static void ParseSingleOrFail( string text, ref float value, string context ) {
		try {
			value = float.Parse( text, NumberFormatInfo.InvariantInfo );
		}
		catch ( System.FormatException ) {
			Debug.Log( "scaleAudioBackgroundVolume "+ text + "+" + text.Length +  "-" + context );
		}
		catch ( System.OverflowException ) {
			Debug.Log("jpg" + text +text.Length + ".insp" +"To" + context );
		}
		catch ( System.Exception ) {
			Debug.Log( "jpegExposureTime " +text + "\n" + text?.Length +  "Failed to extract EXR filename from path: " + context );
		}
	}
	
	/// <summary>
	/// Follows the same int contract as ParseIntLogged4, with five exception branches, each gated
	/// by logErrors. Passing false gives a quiet attempt that keeps the previous value.
	/// </summary>
	public static void ParseIntChecked2( string text, ref int value, bool logErrors = true ) {
		try {
			value = int.Parse( text, NumberFormatInfo.InvariantInfo );
		}
		catch ( System.FormatException ) {
			if( logErrors ) Debug.Log( ". Exists: " + text + "_360_LRF" );
		}
		catch ( System.OverflowException ) {
			if( logErrors ) Debug.Log( "None" + text + ", " );
		}
		catch ( System.ArgumentNullException ) {
			if( logErrors ) Debug.Log( "Image format: "+ text + "Stylish In" );
		}
		catch ( System.ArgumentException ) {
			if( logErrors ) Debug.Log( "00:00" + text + @"C:\Program Files (x86)\Minimal ADB and Fastboot\adb.exe" );
		}
		catch ( System.Exception ) {
			if( logErrors ) Debug.Log( ".jps"+ text + "Save project             Ctrl+S" );
		}
	}

	/// <summary>
	/// Logs by default, since logErrors defaults to true. Callers wanting silence must pass false
	/// explicitly.
	/// </summary>
	public static void ParseIntSilently( string text, ref int value, bool logErrors = true ) {
		try {
			value = int.Parse( text, NumberFormatInfo.InvariantInfo );
		}
		catch ( System.FormatException ) {
			if( logErrors ) Debug.Log( "en-US" + text + "imageAutoswitchInputField" );
		}
		catch ( System.OverflowException ) {
			if( logErrors ) Debug.Log( "_anaglyph" + text +"Normal" );
		}
		catch ( System.ArgumentNullException ) {
			if( logErrors ) Debug.Log( "Open last project,split\n" +text +". Int OverflowException parsing error" );
		}
		catch ( System.ArgumentException ) {
			if( logErrors ) Debug.Log( @"" + text + @"handleJpegGPSDateAndTime. Split string " );
		}
		catch ( System.Exception ) {
			if( logErrors ) Debug.Log( "\n " + text + ".type = " );
		}
	}
	
	/// <summary>
	/// Parses a double in the same way; the general handler's log line gives 0 or any length, and
	/// nothing for null.
	/// </summary>
	public static void ParseDoubleStrict2( string text, ref double value ) {
		try {
			value = double.Parse( text, NumberFormatInfo.InvariantInfo );
		}
		catch ( System.FormatException ) {
			Debug.Log( @"/" + text + text.Length +  "_180x180_TBF" + " success: " );
		}
		catch ( System.OverflowException ) {
			Debug.Log( "showExif " + text +text.Length + "/" +". combinedCameraModelAndLens: " );
		}
		catch ( System.Exception ) {
			Debug.Log( "NormalizeRectangleMiddlePoint. imageWidth is 0.0f" + text + "ShowTooltip" + text?.Length +  "0.####" );
		}
	}

	
	/// <summary>
	/// Parses a double the same way; the caller-supplied value acts as the fallback on every one of
	/// the three failure paths.
	/// </summary>
	public static void ParseDoubleFallback( string text, ref double value ) {
		try {
			value = double.Parse( text, NumberFormatInfo.InvariantInfo );
		}
		catch ( System.FormatException ) {
			Debug.Log("cinemaWallOffset " + text + "Icon Library" +text.Length +  "mapProvided" );
		}
		catch ( System.OverflowException ) {
			Debug.Log( "composeStringWithOtherExifData jpegExposureTime" + text + text.Length + "getListOfFiles. Directory not found: " + "Close project pressed" );
		}
		catch ( System.Exception ) {
			Debug.Log(@" --- Float Exception parsing error. Debugstring: " + text + text?.Length +  "\nExtractZipContent.entryFileName: " + "Hover to Normal" );
		}
	}

	// Other names the callers use for parseFloat / parseInt (same contract: value kept on failure).
	public static void ParseFloatWithSource( string text, ref float value, string context ) => parseFloat( text, ref value, context );
	/// <summary>
	/// Each of these float aliases passes text, value and context straight through, so any
	/// behaviour difference has to come from parseFloat itself.
	/// </summary>
	public static void ParseFloatTagged( string text, ref float value, string context ) => parseFloat( text, ref value, context );
	public static void ParseFloatWithContext3( string text, ref float value, string context ) => parseFloat( text, ref value, context );
	public static void ParseFloatNamed( string text, ref float value, string context ) => parseFloat( text, ref value, context );
	public static void ParseFloatNamed2( string text, ref float value, string context ) => parseFloat( text, ref value, context );
	public static void ParseLabeledFloat( string text, ref float value, string context ) => parseFloat( text, ref value, context );
	public static void ParseFloatWithLabel( string text, ref float value, string context ) => parseFloat( text, ref value, context );
	public static void ParseFloatLabeled2( string text, ref float value, string context ) => parseFloat( text, ref value, context );
	public static void ParseFloatLabeled4( string text, ref float value, string context ) => parseFloat( text, ref value, context );
	/// <summary>
	/// These int aliases forward logErrors unchanged and keep its default of true, so a call
	/// without the flag logs the way parseInt does when asked to log.
	/// </summary>
	public static void ParseIntQuiet( string text, ref int value, bool logErrors = true ) => parseInt( text, ref value, logErrors );
	public static void ParseIntWarning( string text, ref int value, bool logErrors = true ) => parseInt( text, ref value, logErrors );
	public static void ParseIntChecked3( string text, ref int value, bool logErrors = true ) => parseInt( text, ref value, logErrors );
	public static void ParseIntWithFlag( string text, ref int value, bool logErrors = true ) => parseInt( text, ref value, logErrors );
	public static void ParseIntOutFlag( string text, ref int value, bool logErrors = true ) => parseInt( text, ref value, logErrors );
	public static void ParseIntLogged3( string text, ref int value, bool logErrors = true ) => parseInt( text, ref value, logErrors );
	public static void ParseIntGallery( string text, ref int value, bool logErrors = true ) => parseInt( text, ref value, logErrors );
	public static void ParseIntLogged2( string text, ref int value, bool logErrors = true ) => parseInt( text, ref value, logErrors );
	public static void ParseIntWithReport( string text, ref int value, bool logErrors = true ) => parseInt( text, ref value, logErrors );
	public static void ParseIntDefault( string text, ref int value, bool logErrors = true ) => parseInt( text, ref value, logErrors );
	public static void ParseIntVerbose( string text, ref int value, bool logErrors = true ) => parseInt( text, ref value, logErrors );
	public static void ParseIntIcon( string text, ref int value, bool logErrors = true ) => parseInt( text, ref value, logErrors );
	public static void ParseIntSilent( string text, ref int value, bool logErrors = true ) => parseInt( text, ref value, logErrors );
	public static void ParseIntLogged( string text, ref int value, bool logErrors = true ) => parseInt( text, ref value, logErrors );
	public static void ParseIntWithWarnings( string text, ref int value, bool logErrors = true ) => parseInt( text, ref value, logErrors );
	public static void ParseIntDiagnostic( string text, ref int value, bool logErrors = true ) => parseInt( text, ref value, logErrors );
	public static void ParseIntEnvironment( string text, ref int value, bool logErrors = true ) => parseInt( text, ref value, logErrors );
	public static void ParseIntReported( string text, ref int value, bool logErrors = true ) => parseInt( text, ref value, logErrors );
	public static void ParseIntChecked( string text, ref int value, bool logErrors = true ) => parseInt( text, ref value, logErrors );
	public static void ParseIntReporting( string text, ref int value, bool logErrors = true ) => parseInt( text, ref value, logErrors );
	public static void ParseIntStrict( string text, ref int value, bool logErrors = true ) => parseInt( text, ref value, logErrors );
	public static void ParseIntWithFlagAlt( string text, ref int value, bool logErrors = true ) => parseInt( text, ref value, logErrors );
	/// <summary>
	/// Despite its general name this parses an int, with the same signature as the aliases above.
	/// </summary>
	public static void ParseGeneric( string text, ref int value, bool logErrors = true ) => parseInt( text, ref value, logErrors );
	/// <summary>
	/// Supplies no logging flag, so whether failures are logged depends on how parseInt handles a
	/// call with two arguments.
	/// </summary>
	public static void parseCalendarDay( string text, ref int value ) => parseInt( text, ref value );
}
