/*
 * Shows a UI slider's value as text on this object's TextMeshPro or legacy Text, at start and on
 * each change.
 */
using System.Globalization;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ShowSliderValue : MonoBehaviour
{
	public Slider slider;

	private Text legacyText;

	private TextMeshProUGUI tmpText;

	private void Start()
	{
		// Sets the initial text, since onValueChanged fires only on later changes.
		UpdateValueText(slider.value);
		slider.onValueChanged.AddListener(UpdateValueText);
	}

	private void Awake()
	{
		tmpText = GetComponent<TextMeshProUGUI>();
		legacyText = GetComponent<Text>();
	}

	private void UpdateValueText(float value)
	{
		// Invariant culture keeps a dot separator; 3.14 shows as "3.1".
		string shown = slider.value.ToString("0.0", CultureInfo.InvariantCulture);
		// TextMeshPro wins if both components exist.
		if (tmpText != null)
		{
			tmpText.text = shown;
		}
		else if (legacyText != null)
		{
			legacyText.text = shown;
		}
	}
}
