using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System.Globalization;

public class GPSPasteManager : MonoBehaviour
{
    [Header("UI Input Fields")]
    public TMP_InputField latitudeInputField;
    public TMP_InputField longitudeInputField;

    [Header("UI Button")]
    public Button copyButton;
    public Button pasteButton;

    /// <summary>
    /// These bounds cover the shortest plausible pair, such as "1,2", and reject long clipboard
    /// text before any characters are scanned.
    /// </summary>
    private const int MinClipboardLength = 3;
    private const int MaxClipboardLength = 48;

    // This function is called every frame.
    // It changes the interactable state of the button depending on the clipboard content and input fields.
    private void Update()
    {
        // If no objects are selected, disable both buttons (cannot copy or paste)
        if (ImageSelector.currentlySelected.Count < 1)
        {
            // Both buttons are disabled whenever the selection count is below one. The return
            // skips the field and clipboard checks for that frame.
            copyButton.interactable = false;
            pasteButton.interactable = false;
            return;
        }

        // -- Check if inputs are not default (0/0)
        bool validGPS = false;

        // Read input fields as strings, but make sure they are not null or empty
        string latText = latitudeInputField.text?.Trim();
        string lonText = longitudeInputField.text?.Trim();

        double latitude, longitude;
        // Try parsing both fields as double
        // Only valid if parsing succeeds and values are NOT both 0
        if (!string.IsNullOrEmpty(latText) && !string.IsNullOrEmpty(lonText))
        {
            // NumberStyles.Float = allow decimal points
            // CultureInfo.InvariantCulture = use '.' as decimal separator regardless of system locale
            if (double.TryParse(latText, NumberStyles.Float, CultureInfo.InvariantCulture, out latitude) &&
                double.TryParse(lonText, NumberStyles.Float, CultureInfo.InvariantCulture, out longitude))
            {
                // Mark as valid only if GPS is NOT both 0
                if (latitude != 0 || longitude != 0)
                    validGPS = true;
            }
        }

        // Enable copy button if inputs are not default
        copyButton.interactable = validGPS;

        // --- Check clipboard content
        // Quick length check avoids reading extremely long strings
        string clipboard = GUIUtility.systemCopyBuffer;

        // Clipboard is likely GPS if non-empty and length between 3 and 48
        // Only check the first 4 characters for performance
        bool looksLikeGPS = !string.IsNullOrEmpty(clipboard) && clipboard.Length <= MaxClipboardLength && clipboard.Length >= MinClipboardLength;
        // Only the first four characters are checked, so a string like "12.5abc" still enables
        // paste. OnPasteButtonClicked tolerates this by logging and changing nothing when parsing
        // fails.
        if (looksLikeGPS)
        {
            // This caps the scan at four characters, or fewer when the clipboard is shorter, so
            // indexing stays within the string.
            int len = Mathf.Min(4, clipboard.Length);
            for (int i = 0; i < len; i++)
            {
                char c = clipboard[i];
                // Allow digits, decimal point, comma, space, and negative sign
                if (!char.IsDigit(c) && c != '.' && c != ',' && c != ' ' && c != '-')
                {
                    looksLikeGPS = false;
                    break;
                }
            }
        }

        // Enable paste button only if clipboard contains GPS-like content
        pasteButton.interactable = looksLikeGPS;
    }

    /// <summary>
    /// Succeeds only if splitting on the separator gives exactly two parts. "1,2,3" and "1,,2"
    /// fail, and so does "48.1  11.5" with a double space, since it splits into three parts.
    /// </summary>
    private bool TryParseCoordinatePair(string input, out float latitude, out float longitude, char separator)
    {
        // Out parameters must be assigned on every path, including the early false return.
        latitude = 0f;
        longitude = 0f;
        string[] parts = input.Split(separator);
        if (parts.Length != 2)
        {
            return false;
        }
        try
        {
            float parsedLatitude = float.Parse(parts[0].Trim(), CultureInfo.InvariantCulture);
            float parsedLongitude = float.Parse(parts[1].Trim(), CultureInfo.InvariantCulture);
            latitude = parsedLatitude;
            longitude = parsedLongitude;
            return true;
        }
        catch
        {
            return false;
        }
    }

    private void Start()
    {
    }

    private bool TryParseSingleCoordinate(string input, out float value)
    {
        // Zero is the result whenever parsing fails, so callers must check the return value rather
        // than the output.
        value = 0f;
        try
        {
            value = float.Parse(input.Trim(), CultureInfo.InvariantCulture);
            return true;
        }
        catch
        {
            return false;
        }
    }

    public void OnCopyButtonClicked()
    {
        string latitudeText = latitudeInputField.text;
        string longitudeText = longitudeInputField.text;
        double latitude, longitude;
        if (double.TryParse(latitudeText, NumberStyles.Float, CultureInfo.InvariantCulture, out latitude) &&
            double.TryParse(longitudeText, NumberStyles.Float, CultureInfo.InvariantCulture, out longitude))
        {
            // Invariant formatting always writes '.' as the decimal point and ',' between the
            // values. For example, 48.1 and 11.5 become "48.1,11.5", which is the comma form that
            // branch A reads back.
            string gpsString = string.Format(CultureInfo.InvariantCulture, "{0},{1}", latitude, longitude);
            GUIUtility.systemCopyBuffer = gpsString;
            Debug.Log("Copied to clipboard: " + gpsString);
        }
        else
        {
            Debug.LogError("Invalid GPS input. Make sure you use '.' as decimal separator.\nLatitude input: '" + latitudeText + "'\nLongitude input: '" + longitudeText + "'");
        }
    }

    public void OnPasteButtonClicked()
    {
        // Read clipboard as single string
        string clipboard = GUIUtility.systemCopyBuffer;
        // Optional: truncate extremely long text to save performance
        if (clipboard.Length > 128)
        {
            Debug.Log("Clipboard text exceeds 128 characters. Truncating to save performance.");
            clipboard = clipboard.Substring(0, 128);
        }
        // Trimming happens after truncation, so the 128-character cap counts surrounding
        // whitespace too.
        clipboard = clipboard.Trim();
        Debug.Log("Clipboard text: " + clipboard);
        // This catches clipboard text that was whitespace only and became empty after Trim.
        if (string.IsNullOrEmpty(clipboard))
        {
            Debug.Log("Clipboard is empty. Nothing to paste.");
            return;
        }
        // Comma is tried before space. "48.1, 11.5" therefore splits on the comma and the stray
        // space is removed by Trim. Pure space-separated text falls through to B.
        float lat, lon;
        // A) Comma-separated pair
        if (TryParseCoordinatePair(clipboard, out lat, out lon, ','))
        {
            Debug.Log("Parsed coordinates from comma-separated string.");
            latitudeInputField.text = lat.ToString(CultureInfo.InvariantCulture);
            longitudeInputField.text = lon.ToString(CultureInfo.InvariantCulture);
            return;
        }
        // B) Space-separated pair
        if (TryParseCoordinatePair(clipboard, out lat, out lon, ' '))
        {
            Debug.Log("Parsed coordinates from space-separated string.");
            latitudeInputField.text = lat.ToString(CultureInfo.InvariantCulture);
            longitudeInputField.text = lon.ToString(CultureInfo.InvariantCulture);
            return;
        }
        // C) Single value → fill in first empty box
        float val;
        if (TryParseSingleCoordinate(clipboard, out val))
        {
            Debug.Log("Parsed single coordinate.");
            // A single value goes into latitude first and into longitude only if latitude is
            // already filled. Pasting twice into empty fields fills both in that order.
            bool latEmpty = string.IsNullOrWhiteSpace(latitudeInputField.text);
            bool lonEmpty = string.IsNullOrWhiteSpace(longitudeInputField.text);
            if (latEmpty)
            {
                latitudeInputField.text = val.ToString(CultureInfo.InvariantCulture);
                Debug.Log("Set single coordinate to LatitudeInputField.");
                return;
            }
            if (lonEmpty)
            {
                longitudeInputField.text = val.ToString(CultureInfo.InvariantCulture);
                Debug.Log("Set single coordinate to LongitudeInputField.");
                return;
            }
            Debug.Log("Latitude and Longitude fields already have values. Doing nothing.");
            return;
        }
        Debug.Log("Input did not adhere to expected GPS format. Doing nothing.");
    }
}
