/*
 * Parses text into floats and Vector3 values with invariant culture, logging failures instead of
 * throwing. Each method writes its ref result only on success, so bad input leaves the caller's
 * value unchanged.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;


public partial class Parsers : MonoBehaviour
{
	public static void parseVector3(string x, string y, string z, ref Vector3 result)
	{
		try
		{
			// Invariant culture makes "1.5" parse the same on every locale.
			float axisX = float.Parse(x, NumberStyles.Any, CultureInfo.InvariantCulture);
			float axisY = float.Parse(y, NumberStyles.Any, CultureInfo.InvariantCulture);
			float axisZ = float.Parse(z, NumberStyles.Any, CultureInfo.InvariantCulture);
			// Assigning only after all three parses means one bad axis leaves the whole vector
			// untouched rather than partly updated.
			result = new Vector3(axisX, axisY, axisZ);
		}
		catch (FormatException)
		{
			Debug.Log("parseVector3. " + x + ", " + y + ", " + z + ". Float FormatException parsing error");
		}
		catch (OverflowException)
		{
			Debug.Log("parseVector3. " + x + ", " + y + ", " + z + ". Float OverflowException parsing error");
		}
		catch (Exception)
		{
			Debug.Log("parseVector3. " + x + ", " + y + ", " + z + ". Float Exception parsing error");
		}
	}

	public static void parseFloat(string input, ref float result, string debugString)
	{
		try
		{
			result = float.Parse(input, NumberStyles.Any, CultureInfo.InvariantCulture);
		}
		catch (FormatException)
		{
			Debug.Log("parseFloat. Input was: " + input + " with numCharacters: " + input.Length + " --- Float FormatException parsing error. Debugstring: " + debugString);
		}
		catch (OverflowException)
		{
			Debug.Log("parseFloat. Input was: " + input + " with numCharacters: " + input.Length + " --- Float OverflowException parsing error. Debugstring: " + debugString);
		}
		catch (Exception)
		{
			// Null input lands here, so the null-conditional keeps the log line from throwing.
			Debug.Log("parseFloat. Input was: " + input + " with numCharacters: " + input?.Length + " --- Float Exception parsing error. Debugstring: " + debugString);
		}
	}
}
