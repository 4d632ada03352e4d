/*
 * Turns an environment name into an EnvironmentKind and stores it in the component's
 * imageEnvironment field. Each branch compares the whole string against one name using ordinal,
 * case-insensitive equality, so "SNOW" and "snow" both select Snow. A name that matches no branch
 * leaves imageEnvironment as it was, so a caller that needs a reset must assign the field itself.
 */
using System;
using MetadataExtractor;
using UnityEngine;
using UnityEngine.Experimental.Rendering;
using UnityEngine.Networking;
public partial class ImageBlueCat : MonoBehaviour {
	/// <summary>
	/// The argument must be non-null, because Equals is called on it as an instance method; a null
	/// argument throws before anything is assigned. Nothing is trimmed, so " Rain" with a leading
	/// space matches no branch.
	/// </summary>
	public void SetImageEnvironment(string imageEnvironmentString)
	{
		if ((imageEnvironmentString.Equals("Meadow", StringComparison.OrdinalIgnoreCase)))
		{
			imageEnvironment = EnvironmentKind.Meadow;
		}
		else if ((imageEnvironmentString.Equals("MeadowNoButterflies", StringComparison.OrdinalIgnoreCase)))
		{
			imageEnvironment = EnvironmentKind.MeadowNoButterflies;
		}
		else if ((imageEnvironmentString.Equals("Snow", StringComparison.OrdinalIgnoreCase)))
		{
			imageEnvironment = EnvironmentKind.Snow;
		}
		else if ((imageEnvironmentString.Equals("Rain", StringComparison.OrdinalIgnoreCase)))
		{
			imageEnvironment = EnvironmentKind.Rain;
		}
		else if ((imageEnvironmentString.Equals("Thunderstorm", StringComparison.OrdinalIgnoreCase)))
		{
			imageEnvironment = EnvironmentKind.Rain;
		}
		else if (imageEnvironmentString.Equals("Underwater", StringComparison.OrdinalIgnoreCase))
		{
			imageEnvironment = EnvironmentKind.Underwater;
		}
		else if ((imageEnvironmentString.Equals("Halloween", StringComparison.OrdinalIgnoreCase)))
		{
			imageEnvironment = EnvironmentKind.Halloween;
		}
		else if (imageEnvironmentString.Equals("Leaves", StringComparison.OrdinalIgnoreCase))
		{
			imageEnvironment = EnvironmentKind.Leaves;
		}
		else if ((imageEnvironmentString.Equals("Xmas", StringComparison.OrdinalIgnoreCase)))
		{
			imageEnvironment = EnvironmentKind.Xmas;
		}
		else if ((imageEnvironmentString.Equals("StPatricksDay", StringComparison.OrdinalIgnoreCase)))
		{
			imageEnvironment = EnvironmentKind.StPatricksDay;
		}
		else if ((imageEnvironmentString.Equals("HotAirBalloons", StringComparison.OrdinalIgnoreCase)))
		{
			imageEnvironment = EnvironmentKind.HotAirBalloons;
		}
		else if ((imageEnvironmentString.Equals("HotAirBalloonsBirds", StringComparison.OrdinalIgnoreCase)))
		{
			// Every test is a full-string equality, so the order of these similar names does not
			// matter: "HotAirBalloonsBirds" never satisfies the "HotAirBalloons" test above it.
			imageEnvironment = EnvironmentKind.HotAirBalloonsBirds;
		}
		else if ((imageEnvironmentString.Equals("HotAirBalloonsEgo", StringComparison.OrdinalIgnoreCase)))
		{
			imageEnvironment = EnvironmentKind.HotAirBalloonsEgo;
		}
		else if ((imageEnvironmentString.Equals("HotAirBalloonsBirdsEgo", StringComparison.OrdinalIgnoreCase)))
		{
			imageEnvironment = EnvironmentKind.HotAirBalloonsBirdsEgo;
		}
		else if ((imageEnvironmentString.Equals("Birds", StringComparison.OrdinalIgnoreCase)))
		{
			imageEnvironment = EnvironmentKind.Birds;
		}
		else if ((imageEnvironmentString.Equals("Easter", StringComparison.OrdinalIgnoreCase)))
		{
			imageEnvironment = EnvironmentKind.Easter;
		}
		else if ((imageEnvironmentString.Equals("Unknown", StringComparison.OrdinalIgnoreCase)))
		{
			// "Unknown" is matched like any other name and explicitly assigns Unknown. An input
			// that matches nothing assigns no value at all.
			imageEnvironment = EnvironmentKind.Unknown;
		}
		else if ((imageEnvironmentString.Equals("Egypt", StringComparison.OrdinalIgnoreCase)))
		{
			imageEnvironment = EnvironmentKind.Egypt;
		}
		else if ((imageEnvironmentString.Equals("UnderwaterNoAnimals", StringComparison.OrdinalIgnoreCase)))
		{
			imageEnvironment = EnvironmentKind.UnderwaterNoAnimals;
		}
		else if ((imageEnvironmentString.Equals("HotAirBalloonsOnlyEgo", StringComparison.OrdinalIgnoreCase)))
		{
			imageEnvironment = EnvironmentKind.HotAirBalloonsOnlyEgo;
		}
	}
}
