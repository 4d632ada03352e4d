using UnityEngine;
using TMPro;
using System.Globalization;
using UnityEngine.Networking;

/// <summary>
/// Copies a GPS fix into three input boxes; the fields must be assigned or UseGpsData throws.
/// </summary>
public class DataUpdater : MonoBehaviour
{
    public TMP_InputField inputGpsLat;
    public TMP_InputField inputGpsLong;
    public TMP_InputField inputGpsAlt;

    // public function to update GPS location data to UI block
    public void UseGpsData(float _useGpsLat, float _useGpsLong, float _useGpsAlt)
    {
        // Latitude and longitude use the invariant culture, as GPSPasteManager parses them.
        inputGpsLat.text = (_useGpsLat).ToString(CultureInfo.InvariantCulture);
        inputGpsLong.text = (_useGpsLong).ToString(CultureInfo.InvariantCulture);
        inputGpsAlt.text = (_useGpsAlt).ToString();
    }



}
