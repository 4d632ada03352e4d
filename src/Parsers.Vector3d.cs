/*
 * Parses three text values into a DoubleVector3 written through the ref parameter, logging the
 * inputs when any value fails to parse.
 */
using System;
using System.Numerics;
using UnityEngine;
using System.Globalization;

public partial class Parsers : MonoBehaviour
{
	public static void parseVector3d(string param1String, string param2String, string param3String, ref DoubleVector3 vectorToStoreResultInto)
	{
		try
		{
			// The invariant culture means "1,500.25" or "1.5e3" always parse with a period as
			// decimal point, whatever the machine locale.
			double theNumber1 = double.Parse(param1String, NumberStyles.Any, CultureInfo.InvariantCulture);
			double theNumber2 = double.Parse(param2String, NumberStyles.Any, CultureInfo.InvariantCulture);
			double theNumber3 = double.Parse(param3String, NumberStyles.Any, CultureInfo.InvariantCulture);
			// Assigned only after all three parses succeed, so any failure leaves the caller's
			// vector unchanged.
			vectorToStoreResultInto = new DoubleVector3(theNumber1, theNumber2, theNumber3);
		}
		catch (System.FormatException e)
		{
			Debug.Log("parseVector3d. " + param1String + ", " + param2String + ", " + param3String + ". Double FormatException parsing error");
		}
		catch (System.OverflowException e)
		{
			Debug.Log("parseVector3d. " + param1String + ", " + param2String + ", " + param3String + ". Double OverflowException parsing error");
		}
		catch (System.Exception e)
		{
			// Catches any remaining failure, such as a null string.
			Debug.Log("parseVector3d. " + param1String + ", " + param2String + ", " + param3String + ". Double Exception parsing error");
		}
	}
}
