/*
 * Parses numeric text into a caller-supplied ref variable using the invariant culture and the
 * permissive Any style, so separators read the same on every locale. Failures never propagate:
 * they are logged to Unity's console, and the target keeps whatever value it held before the call,
 * so that prior value acts as the fallback.
 */
using UnityEngine;
using System;
using System.Globalization;

public partial class Parsers : MonoBehaviour
{
	public static void parseDouble(string theDoubleString, ref double theParsedDouble) {
		try {
			// Any with the invariant culture accepts thousands commas and exponents, e.g.
			// "1,234.5e1" gives 12345.
			theParsedDouble = double.Parse(theDoubleString, NumberStyles.Any,CultureInfo.InvariantCulture);
		}
		catch (FormatException e) {
			Debug.Log("parseDouble. Input was: " + theDoubleString +  " with numCharacters: " + theDoubleString.Length.ToString() + " --- Double FormatException parsing error.");
		}
		catch (OverflowException e){
			Debug.Log("parseDouble. Input was: " + theDoubleString +  " with numCharacters: " + theDoubleString.Length.ToString() + " --- Double OverflowException parsing error.");
		}
		catch (Exception e){
			// A null input lands here, which is why the length is read with a null-conditional.
			Debug.Log("parseDouble. Input was: " + theDoubleString +  " with numCharacters: " + theDoubleString?.Length.ToString() + " --- Double Exception parsing error.");
		}
	}
	
	public static void parseInt(string theIntString, ref int theParsedInt, bool debugLogAllowed = true) {
		try {
			// Any also allows a decimal point, so "42.0" yields 42.
			theParsedInt = int.Parse(theIntString, NumberStyles.Any,CultureInfo.InvariantCulture);
		}
		catch (FormatException e) {
			// Passing false silences every failure log below; the ref value stays untouched either
			// way.
			if (debugLogAllowed) {
			Debug.Log("parseInt. " + theIntString + ". " + "Int FormatException parsing error");
			}
		}
		catch (OverflowException e){
			if (debugLogAllowed) {
			Debug.Log("parseInt. " + theIntString + ". " + "Int OverflowException parsing error");
			}
		}
		catch (ArgumentNullException e){
			if (debugLogAllowed) {
			Debug.Log("parseInt. " + theIntString + ". " + "Int ArgumentNullException parsing error");
			}
		}
		catch (ArgumentException e){
			if (debugLogAllowed) {
			Debug.Log("parseInt. " + theIntString + ". " + "Int ArgumentException parsing error");
			}
		}
		catch (Exception e){
			if (debugLogAllowed) {
			Debug.Log("parseInt. " + theIntString + ". " + "Int Exception parsing error");
			}
		}
	}
}
