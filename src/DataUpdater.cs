using UnityEngine;
using TMPro;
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
        // ToString uses the current culture, so the decimal separator may be a comma.
        inputGpsLat.text = (_useGpsLat).ToString();
        inputGpsLong.text = (_useGpsLong).ToString();
        inputGpsAlt.text = (_useGpsAlt).ToString();
    }



}
